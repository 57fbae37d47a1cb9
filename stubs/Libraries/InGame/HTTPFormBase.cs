// Stands in for BestHTTP's BestHTTP.Forms.HTTPFormBase (the paid Asset Store plug-in; not in the
// tree), the base of the in-tree forms (RawJsonForm, UnityForm). It is compiled into the game's
// assembly, not into Stubs, because it holds the in-tree HTTPFieldData.
using System;
using System.Collections.Generic;
using System.Text;

namespace BestHTTP.Forms
{
    public class HTTPFormBase
    {
        /// <summary>The fields added to the form, in the order they were added.</summary>
        public List<HTTPFieldData> Fields { get; set; }

        /// <summary>True when a field was added since the form's data was last made.</summary>
        public bool IsChanged { get; protected set; }

        public void AddField(string fieldName, string value)
        {
            AddField(fieldName, value, Encoding.UTF8);
        }

        public void AddField(string fieldName, string value, Encoding e)
        {
            if (Fields == null)
                Fields = new List<HTTPFieldData>();
            Fields.Add(new HTTPFieldData { Name = fieldName, MimeType = e != null ? "text/plain; charset=" + e.WebName : "text/plain", Text = value, Encoding = e });
            IsChanged = true;
        }

        /// <summary>Takes the fields of another form.</summary>
        public virtual void CopyFrom(HTTPFormBase fields)
        {
            this.Fields = new List<HTTPFieldData>(fields.Fields);
            this.IsChanged = true;
        }

        /// <summary>Sets the headers the form's data needs on the request.</summary>
        public virtual void PrepareRequest(HTTPRequest request)
        {
            throw new NotImplementedException();
        }

        /// <summary>The form's data, encoded.</summary>
        public virtual byte[] GetData()
        {
            throw new NotImplementedException();
        }
    }
}
