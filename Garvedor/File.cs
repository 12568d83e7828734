/*
 * getConfig takes a file name and returns a Hashtable, which as written is null for every name.
 */
using System.IO;
using System.Collections;

namespace Garvedor
{    
    class File : Base
    {
        /// <summary>
        /// 获取配置文件信息
        /// </summary>
        /// <param name="fileName"></param>
        public Hashtable getConfig(string fileName) 
        {
            Hashtable resultTable = null;
            return resultTable;
        }
    }
}
