/*
 * Defines a plain data record with message, code and three URL fields, plus a static dictionary
 * that maps string keys to such records. The dictionary is null until something assigns it.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class SubscriptsList
{
    public static Dictionary<string, Subscript> subscriptsList;
}

public class Subscript
{
    public string msg;
    public string code;
    public string url;
    public string setA_url;
    public string setB_url;

    //C# 构造方法
    public Subscript(string msg, string code, string url, string setA_url, string setB_url)
    {
        this.msg = msg;
        this.code = code;
        this.url = url;
        this.setA_url = setA_url;
        this.setB_url = setB_url;
    }

}
