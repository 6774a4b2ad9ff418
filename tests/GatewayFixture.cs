using System;
using System.Configuration;
using System.Net.Sockets;
using System.Threading;
using Dapper;
using Npgsql;

namespace RenmeRen.Tests
{
    /// <summary>
    /// The tests' own store 900: interface 1 posts to a gateway stand-in started here on port 8651,
    /// interface 2 to a port where nothing listens.
    /// </summary>
    public class GatewayFixture
    {
        public GatewayFixture()
        {
            using (NpgsqlConnection conn = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["PosDB"].ConnectionString))
            {
                // Deleting before inserting makes every run start from the same two rows instead
                // of adding more.
                conn.Execute("delete from POS_INTERFACE where FDBH = :FDBH", new { FDBH = 900 });
                conn.Execute("insert into POS_INTERFACE (ID,FDBH,NAME,APPKEY,APPSECRET,URL,VAL1,VAL2) values (:ID,:FDBH,:NAME,:APPKEY,:APPSECRET,:URL,:VAL1,:VAL2)", new[]
                {
                    new { ID = 1, FDBH = 900, NAME = "test", APPKEY = "test", APPSECRET = "test-secret", URL = "http://127.0.0.1:8651/", VAL1 = "898310000000900", VAL2 = "10000900" },
                    new { ID = 2, FDBH = 900, NAME = "closed", APPKEY = "test", APPSECRET = "test-secret", URL = "http://127.0.0.1:9/", VAL1 = "898310000000900", VAL2 = "10000900" }
                });
            }

            // IsBackground lets the test process exit while Main's endless accept loop is still
            // running, and the secret passed here matches the APPSECRET of both rows.
            new Thread(() => Gateway.Program.Main(new[] { "8651", "test-secret" })) { IsBackground = true }.Start();
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    // The connection only proves the listener is up, so it is closed at once.
                    new TcpClient("127.0.0.1", 8651).Dispose();
                    return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new TimeoutException("gateway stand-in did not start");
        }
    }
}
