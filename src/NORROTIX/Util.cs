/*
 * Parses a JSON callback string with DCGJSON's Json.Deserialize into a dictionary, logging input
 * and result; JSON that is not an object gives null through the as cast.
 */
using System.Collections.Generic;
using UnityEngine;
using DCGJSON;

namespace NORROTIX
{
    public class Util
    {
        //解析数据
        public static Dictionary<string, object> DataParse(string data)
        {
            Debug.Log("get callback data: " + data);
            Dictionary<string, object> paras = Json.Deserialize(data) as Dictionary<string, object>;

            Debug.Log("解析的dic为:" + paras);
            return paras;
        }
    }
}
