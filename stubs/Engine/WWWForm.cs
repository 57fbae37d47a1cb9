// Stand-in for Unity's WWWForm (the form that the in-tree BestHTTP UnityForm wraps): fields and
// files encoded as application/x-www-form-urlencoded, or as multipart/form-data once a file is
// added, with the matching Content-Type header.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace UnityEngine
{
    public class WWWForm
    {
        private readonly List<string> fieldNames = new List<string>();
        private readonly List<string> fileNames = new List<string>();
        private readonly List<string> types = new List<string>();
        private readonly List<byte[]> formData = new List<byte[]>();
        private readonly string boundary = "----" + Guid.NewGuid().ToString("N");
        private bool containsFiles;

        public void AddField(string fieldName, string value, Encoding e)
        {
            fieldNames.Add(fieldName);
            fileNames.Add(null);
            formData.Add(e.GetBytes(value));
            types.Add("text/plain; charset=\"" + e.WebName + "\"");
        }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null)
        {
            containsFiles = true;
            fieldNames.Add(fieldName);
            fileNames.Add(fileName ?? fieldName + ".dat");
            formData.Add(contents);
            types.Add(mimeType ?? "application/octet-stream");
        }

        public Dictionary<string, string> headers
        {
            get
            {
                Dictionary<string, string> result = new Dictionary<string, string>();
                if (containsFiles)
                    result["Content-Type"] = "multipart/form-data; boundary=\"" + boundary + "\"";
                else
                    result["Content-Type"] = "application/x-www-form-urlencoded";
                return result;
            }
        }

        public byte[] data
        {
            get
            {
                MemoryStream stream = new MemoryStream();
                if (containsFiles)
                {
                    for (int i = 0; i < formData.Count; i++)
                    {
                        Write(stream, "--" + boundary + "\r\n");
                        Write(stream, "Content-Type: " + types[i] + "\r\n");
                        Write(stream, "Content-disposition: form-data; name=\"" + fieldNames[i] + "\"");
                        if (fileNames[i] != null)
                            Write(stream, "; filename=\"" + fileNames[i] + "\"");
                        Write(stream, "\r\n\r\n");
                        stream.Write(formData[i], 0, formData[i].Length);
                        Write(stream, "\r\n");
                    }
                    Write(stream, "--" + boundary + "--\r\n");
                }
                else
                {
                    for (int i = 0; i < formData.Count; i++)
                    {
                        if (i > 0)
                            Write(stream, "&");
                        Write(stream, WebUtility.UrlEncode(fieldNames[i]) + "=" + WebUtility.UrlEncode(Encoding.UTF8.GetString(formData[i])));
                    }
                }
                return stream.ToArray();
            }
        }

        private static void Write(Stream stream, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
