/*
 * Holds one POS_INTERFACE row as filled by PosDBProc.GetInterfaceParam: the numeric id, name, url,
 * key, secret, and the VAL1 and VAL2 columns. Each property only reads and writes its private
 * field, and every string column comes from DbUtils.GetString.
 */
using System;

namespace RenmeRen.Data
{
    public class InterfaceParam
    {
        private int id;
        private String name;
        private String url;
        private String appkey;
        private String appsecret;
        private String val1;
        private String val2;


        public int Id { get => id; set => id = value; }
        public string Name { get => name; set => name = value; }
        public string Url { get => url; set => url = value; }
        public string Appkey { get => appkey; set => appkey = value; }
        public string Appsecret { get => appsecret; set => appsecret = value; }
        public string Val1 { get => val1; set => val1 = value; }
        public string Val2 { get => val2; set => val2 = value; }
    }
}
