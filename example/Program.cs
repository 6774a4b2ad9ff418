using System;
using System.IO;
using CommonService.PubData;
using CommonService.Utils.Common;
using Newtonsoft.Json.Linq;
using RenmeRen.Proc;

namespace Example
{
    /// <summary>
    /// Does the host's part: hands one register request, a JSON file, to PosProc.General and prints the reply.
    /// </summary>
    class Program
    {
        static int Main(String[] args)
        {
            object resObj;
            MsgInfo msgInfo;
            if (!PosProc.General(JObject.Parse(File.ReadAllText(args[0])), out resObj, out msgInfo))
            {
                Console.WriteLine(msgInfo.Code + " " + msgInfo.Msg);
                return 1;
            }
            Console.WriteLine(JsonHelper.ToJson(resObj, true, null));
            return 0;
        }
    }
}
