/*
 * Holds one form field as raw bytes or as text, and turns the text into bytes on the first read of
 * Payload, caching them in Binary.
 */
using System.Text;

namespace BestHTTP.Forms
{
    public class HTTPFieldData
    {
        public string Name { get; set; }

        public string FileName { get; set; }

        /// <summary>
        /// Field can contain a binary data, or text encoded in Encoding member.
        /// </summary>
        public Encoding Encoding { get; set; }

        public byte[] Binary { get; set; }

        public string MimeType { get; set; }

        public string Text { get; set; }

        public byte[] Payload
        {
            get
            {
                // Once Binary is set, it is returned as it stands, so a later change to Text does
                // not alter the payload.
                if (Binary != null)
                    return Binary;

                // Falls back to UTF-8 and stores it, so later reads see the same encoding.
                if (Encoding == null)
                    Encoding = Encoding.UTF8;

                return this.Binary = this.Encoding.GetBytes(this.Text);
            }
        }
    }
}
