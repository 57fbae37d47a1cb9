using System;
using System.Linq;
using System.Text;

using BestHTTP.JSON;

namespace BestHTTP.Forms
{
    /// <summary>
    /// Helper class to send raw Json data in a post request.
    /// </summary>
    public sealed class RawJsonForm : HTTPFormBase
    {
        /// <summary>
        /// Byte representation of the serialized form.
        /// </summary>
        private byte[] rawData;

        public RawJsonForm() { }
        
        /// <summary>
        /// Advanced, form specific data preparation logic.
        /// </summary>
        public override void PrepareRequest(HTTPRequest request)
        {
            // Marks the body as JSON regardless of the fields' own content.
            request.SetHeader("Content-Type", "application/json");
        }

        #region Overrides

        /// <summary>
        /// The serialized and encoded data.
        /// </summary>
        public override byte[] GetData()
        {
            // The cached bytes are reused until a field changes; IsChanged is cleared only after
            // re-encoding below.
            if (rawData != null && !this.IsChanged)
                return rawData;

            // ToDictionary throws on duplicate field names, so each name may appear only once in
            // Fields.
            var dict = this.Fields.ToDictionary(field => field.Name, field => field.Text);
            var json = Json.Encode(dict);

            this.IsChanged = false;

            return rawData = Encoding.UTF8.GetBytes(json);
        }

        #endregion
    }
}
