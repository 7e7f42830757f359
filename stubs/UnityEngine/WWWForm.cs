// Stand-in for the Unity engine (not available here): UnityEngine.WWWForm, the fields of a form to post with WWW.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class WWWForm
	{
		private class Field
		{
			public string Name;
			public byte[] Value;
			public string FileName;
			public string MimeType;
		}

		private List<Field> fields = new List<Field>();
		private bool containsFiles;
		private string boundary = "----StandInFormBoundary" + Guid.NewGuid().ToString("N");

		public void AddField(string fieldName, string value)
		{
			AddField(fieldName, value, Encoding.UTF8);
		}

		public void AddField(string fieldName, string value, Encoding e)
		{
			Field field = new Field();
			field.Name = fieldName;
			field.Value = e.GetBytes(value ?? "");
			field.MimeType = "text/plain; charset=\"utf-8\"";
			fields.Add(field);
		}

		public void AddField(string fieldName, int i)
		{
			AddField(fieldName, i.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}

		public void AddBinaryData(string fieldName, byte[] contents)
		{
			AddBinaryData(fieldName, contents, null, null);
		}

		public void AddBinaryData(string fieldName, byte[] contents, string fileName)
		{
			AddBinaryData(fieldName, contents, fileName, null);
		}

		public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
		{
			Field field = new Field();
			field.Name = fieldName;
			field.Value = contents ?? new byte[0];
			field.FileName = fileName ?? fieldName + ".dat";
			field.MimeType = mimeType ?? "application/octet-stream";
			fields.Add(field);
			containsFiles = true;
		}

		public Dictionary<string, string> headers
		{
			get
			{
				Dictionary<string, string> result = new Dictionary<string, string>();
				result["Content-Type"] = containsFiles ? "multipart/form-data; boundary=\"" + boundary + "\"" : "application/x-www-form-urlencoded";
				return result;
			}
		}

		// URL-encoded name=value pairs, or a multipart body when binary data was added.
		public byte[] data
		{
			get
			{
				if (!containsFiles)
				{
					StringBuilder text = new StringBuilder();
					for (int i = 0; i < fields.Count; i++)
					{
						if (i > 0)
						{
							text.Append('&');
						}
						text.Append(Uri.EscapeDataString(fields[i].Name));
						text.Append('=');
						text.Append(Uri.EscapeDataString(Encoding.UTF8.GetString(fields[i].Value)));
					}
					return Encoding.UTF8.GetBytes(text.ToString());
				}
				MemoryStream body = new MemoryStream();
				for (int i = 0; i < fields.Count; i++)
				{
					Field item = fields[i];
					string part = "--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + item.Name + "\"";
					if (item.FileName != null)
					{
						part += "; filename=\"" + item.FileName + "\"";
					}
					part += "\r\nContent-Type: " + item.MimeType + "\r\n\r\n";
					Write(body, Encoding.UTF8.GetBytes(part));
					Write(body, item.Value);
					Write(body, Encoding.UTF8.GetBytes("\r\n"));
				}
				Write(body, Encoding.UTF8.GetBytes("--" + boundary + "--\r\n"));
				return body.ToArray();
			}
		}

		private static void Write(MemoryStream stream, byte[] bytes)
		{
			stream.Write(bytes, 0, bytes.Length);
		}
	}
}
