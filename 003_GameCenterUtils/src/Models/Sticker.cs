/*
 * Holds a sticker whose binary context and preview are kept as strings so the data contract can
 * serialize them; the DataMember attributes sit on the private fields. Each payload has two string
 * slots: one packed byte-for-byte into chars by GetBytes and GetString, and one in Base64. The
 * byte[] properties convert on every get and set, while the String* properties read and write the
 * stored text unchanged. Instances come from a database row, a hashtable, or the property setters.
 */
using System;
using System.Collections;
using System.Data;
using System.Runtime.Serialization;
using UnityUtils;

namespace GameCenterUtils.Models
{
	[DataContract]
	public class Sticker : JsonBase
	{
		public Sticker(){}

		public Sticker( string error ) : base( error ) {}

		public Sticker( DataRow dataRow )
		{
			if( dataRow.Table.Columns.Contains( "Error" ) )
			{
				Error = Parser.To( dataRow[ "Error" ], "" );
				return;
			}

			if(dataRow.Table.Columns.Contains("id"))
				Id = Parser.To( dataRow["id"], 0);

			// ValidUntil uses DateTime.MaxValue as its fallback; Context must hold a byte array,
			// since the direct cast throws on any other value such as DBNull.
			if(dataRow.Table.Columns.Contains("ValidUntil"))
				ValidUntil = Parser.To<DateTime?>(dataRow["ValidUntil"], DateTime.MaxValue);

			if(dataRow.Table.Columns.Contains("Context"))
				Context = (byte[])dataRow["Context"];

			if(dataRow.Table.Columns.Contains("GroupName"))
				GroupName = Parser.To(dataRow["GroupName"], "");

			if(dataRow.Table.Columns.Contains("OrderNumber"))
				OrderNumber = Parser.To(dataRow["OrderNumber"], 0);

			if(dataRow.Table.Columns.Contains("Price"))
				Price = Parser.To(dataRow["Price"], 0);
		}

		/// <summary>
		/// Keys here match the field names; the direct casts accept null but throw on a value of
		/// another type, and price falls back to 1 rather than 0.
		/// </summary>
		protected Sticker( Hashtable hashTable )
		{
			Id = Parser.To( hashTable[ "Id" ], 0 );
			stringContext = (string)hashTable[ "stringContext" ];
			stringPreview = (string)hashTable[ "stringPreview" ];
			Name = (string)hashTable[ "Name" ];
			ValidUntil = (DateTime?)hashTable[ "ValidUntil" ];
			Error = Parser.To( hashTable[ "Error" ], "" );  
			stringContextBase64 = (string)hashTable[ "stringContextBase64" ];
			stringPreviewBase64 = (string)hashTable[ "stringPreviewBase64" ];
			price = Parser.To( hashTable[ "price" ], 1 );
			groupName = (string)hashTable[ "groupName" ];  
			orderNumber = Parser.To( hashTable[ "orderNumber" ], 0 );
		}

		[DataMember] public int Id { get; set; }
		[DataMember] public string Name { get; set; }

		[DataMember]
		public DateTime? ValidUntil { get; set; }

		[DataMember]
		string stringContext;

		[DataMember]
		string stringPreview;

		[DataMember]
		string stringContextBase64;

		[DataMember]
		string stringPreviewBase64;

		[DataMember]
		string groupName;

		[DataMember]
		int price;

		[DataMember]
		int orderNumber;

		public byte[] Context
		{
			// An unset or empty string yields an empty array, never null.
			get
			{
				var bytes = new byte[0] ;
				if( !string.IsNullOrEmpty( stringContext ) )
					bytes = GetBytes( stringContext );
				return bytes;
			}
			set
			{
				// GetString reads value.Length, so assigning null throws.
				stringContext = GetString( value );
			}
		}

		public byte[] Preview
		{
			get
			{
				var bytes = new byte[0] ;
				if( !string.IsNullOrEmpty( stringPreview ) )
					bytes = GetBytes( stringPreview );
				return bytes;
			}
			set
			{
				stringPreview = GetString( value );
			}
		}

		public string GroupName
		{
			get
			{
				return groupName;
			}
			set
			{
				groupName = value;
			}
		}

		public int OrderNumber
		{
			get
			{
				return orderNumber;
			}
			set
			{
				orderNumber = value;
			}
		}

		public int Price
		{
			get
			{
				return price;
			}
			set
			{
				price = value;
			}
		}

		public byte[] ContextBase64
		{
			get
			{
				var bytes = new byte[0] ;
				if( !string.IsNullOrEmpty( stringContextBase64 ) )
					bytes = Convert.FromBase64String( stringContextBase64 );
				return bytes;
			}
			set
			{
				stringContextBase64 = Convert.ToBase64String( value );
			}
		}

		public byte[] PreviewBase64
		{
			get
			{
				var bytes = new byte[0] ;
				if( !string.IsNullOrEmpty( stringPreviewBase64 ) )
					bytes = Convert.FromBase64String( stringPreviewBase64 );
				return bytes;
			}
			set
			{
				stringPreviewBase64 = Convert.ToBase64String( value );
			}
		}

		public string StringContext
		{
			get
			{
				return stringContext;
			}
			set
			{
				stringContext = value;
			}
		}

		public string StringPreview
		{
			get
			{
				return stringPreview;
			}
			set
			{
				stringPreview = value;
			}
		}

		public string StringContextBase64
		{
			get
			{
				return stringContextBase64;
			}
			set
			{
				stringContextBase64 = value;
			}
		}

		public string StringPreviewBase64
		{
			get
			{
				return stringPreviewBase64;
			}
			set
			{
				stringPreviewBase64 = value;
			}
		}




		/// <summary>
		/// Copies only the first str.Length bytes of the string's char data, which takes up twice
		/// that many bytes; this exactly undoes GetString.
		/// </summary>
		public static byte[] GetBytes(string str)
		{
			byte[] bytes = new byte[str.Length];
			Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
			return bytes;
		}

		/// <summary>
		/// Packs n bytes into the first n bytes of an n-char array and leaves the rest zero; for
		/// bytes {1,2,3} the string has three chars, the last one zero, and GetBytes on it returns
		/// {1,2,3} again.
		/// </summary>
		public static string GetString(byte[] bytes)
		{
			char[] chars = new char[bytes.Length];
			Buffer.BlockCopy(bytes, 0, chars, 0, bytes.Length);
			return new string(chars);
		}
	}
}
