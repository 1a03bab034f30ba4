using System;
using System.Text;
using System.Runtime.InteropServices;


namespace ScaleTestDemo
{
    public class INI
    {
        /// <summary>
        /// 写入INI文件
        /// </summary>
        /// <param name="section">项目名称(如 [TypeName] )</param>
        /// <param name="key">键</param>
        /// <param name="val">值</param>
        [DllImport("kernel32")]
        public static extern bool WritePrivateProfileString(byte[] section, byte[] key, byte[] val, string filePath);

        /// <summary>
        /// 读出INI文件
        /// </summary>
        /// <param name="section">项目名称(如 [TypeName] )</param>
        /// <param name="key">键</param>
        [DllImport("kernel32")]
        public static extern int GetPrivateProfileString(byte[] section, byte[] key, byte[] def, byte[] retVal, int size, string filePath);

        /// <summary>
        /// Null stays null so the API can tell an absent argument from an empty one.
        /// </summary>
        private static byte[] getBytes(string s, string encodingName)
        {
            if (s != null)
            {
                return System.Text.Encoding.GetEncoding(encodingName).GetBytes(s);
            }

            return null;
        }

        private string sPath;
		
        /// <summary>
        /// 写INI文件
        /// </summary>
        /// <param name="section">项目名称(如 [TypeName] )</param>
        /// <param name="key">键</param>
        /// <param name="value">值</param>
        public void WriteValue(string section, string key, string value)
        {
            string encoding = "utf-8";
            // A null section, key or value stays null, so the call deletes a section or key
            // instead of writing text.
            WritePrivateProfileString(getBytes(section, encoding), getBytes(key, encoding), getBytes(value, encoding), sPath);
        }

        /// <summary>
        /// 读取INI文件
        /// </summary>
        /// <param name="section">项目名称(如 [TypeName] )</param>
        /// <param name="key">键</param>
        public string ReadValue(string section, string key)
        {
            byte[] temp = new byte[1024];
            string encoding = "utf-8";
            // The empty default makes a missing entry copy 0 bytes and read back as an empty
            // string. Values over 1023 bytes are cut short.
            int i = GetPrivateProfileString(getBytes(section, encoding), getBytes(key, encoding), getBytes("", encoding), temp, temp.Length, sPath);


            // Only the i bytes copied are decoded.
            return System.Text.Encoding.GetEncoding(encoding).GetString(temp, 0, i).Trim();
        }

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="path">INI文件绝对路径</param>
        public INI(string path)
        {
            sPath = path;
        }
    }
}
