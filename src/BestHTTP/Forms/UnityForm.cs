/*
 * Adapts a Unity WWWForm to the HTTP form base: CopyFrom builds the WWWForm from field data only
 * if none exists yet, GetData returns its encoded body, and PrepareRequest puts its Content-Type
 * on the request.
 */
using System;

using UnityEngine;

namespace BestHTTP.Forms
{
    public sealed class UnityForm : HTTPFormBase
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private UnityEngine.WWWForm form;

        public override void CopyFrom(HTTPFormBase fields) {
            this.Fields = fields.Fields;
            this.IsChanged = true;
            // Fields are replaced and IsChanged set regardless, but a WWWForm already set keeps
            // its own contents.
            if (this.Form == null)
            {
                this.Form = new UnityEngine.WWWForm();
                if (Fields != null)
                    for (int i = 0; i < this.Fields.Count; i++)
                    {
                        HTTPFieldData field = this.Fields[i];

                        // Binary only when the text is empty and bytes exist; otherwise the field
                        // is added as text, even if Binary is set.
                        if (string.IsNullOrEmpty(field.Text) && field.Binary != null) {
                            this.Form.AddBinaryData(field.Name, field.Binary, field.FileName, field.MimeType);
                        }
                        else {
                            this.Form.AddField(field.Name, field.Text, field.Encoding);
                        }
                    }
            }
        }

        public UnityEngine.WWWForm Form { get => this.form; set => this.form = value; }

        public override byte[] GetData() {
            // Form must be set first, by the constructor or CopyFrom, or this and PrepareRequest
            // fail.
            return this.Form.data;
        }

        public override void PrepareRequest(HTTPRequest request) {
            if (this.Form.headers.ContainsKey("Content-Type")) {
                request.SetHeader("Content-Type", this.Form.headers["Content-Type"]);
            }
            else {
                // Fallback when the WWWForm reports no Content-Type header.
                request.SetHeader("Content-Type", "application/x-www-form-urlencoded");
            }
        }

        public UnityForm(UnityEngine.WWWForm form) {
            this.Form = form;
        }

        public UnityForm() {
        }
    }
}
