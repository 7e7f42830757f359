/*
 * Represents a chat message that can be built from a database row, from a hashtable, or from a
 * compact text form, and is serialized through its data contract. The text form writes the seven
 * fields of one message in a fixed order separated by U+2003, and joins whole messages with
 * U+2002. ToString and Serialize write this form; FromString and Deserialize read it back. Title
 * and Text must not contain either separator if the fields are to come back in place.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using UnityUtils;

namespace GameCenterUtils.Models
{
	[DataContract]
	public class Message : JsonBase
	{
		public Message()
		{
			CreatedDate = DateTime.UtcNow;
		}

		public Message( DataRow dataRow )
		{
			// An Error column short-circuits the row: only Error is set, and everything else,
			// CreatedDate included, keeps its type default because this constructor does not chain
			// to the parameterless one.
			if( dataRow.Table.Columns.Contains( "Error" ) ) 
			{
				Error = Parser.To( dataRow[ "Error" ], "" );
				return;
			}

			// These columns are read without a Contains check, so each must exist; the type comes
			// from the TypeId column, and ToUserId is not read.
			Id = Parser.To( dataRow[ "Id" ], 0 );
			SentUserId = Parser.To( dataRow[ "SentUserId" ], 0 );
			MessageType = Parser.To( dataRow[ "TypeId" ], Models.MessageType.Text);
			Title = Parser.To( dataRow[ "Title" ], "" );
			Text = Parser.To( dataRow[ "Text" ], "" );
			CreatedDate = Parser.To( dataRow[ "CreatedDate" ], DateTime.UtcNow );
		}

		public Message( string error ) : base( error ) {}
		protected Message( Hashtable hashTable )
		{
			Id = Parser.To( hashTable[ "Id" ], 0 );
			SentUserId = Parser.To( hashTable[ "SentUserId" ], 0 );
			ToUserId = Parser.To(hashTable[ "ToUserId" ], 0 );
			MessageType = Parser.To( hashTable[ "MessageType" ], Models.MessageType.Text);
			Title = Parser.To( hashTable[ "Title" ], "" );
			Text = Parser.To( hashTable[ "Text" ], "" );
			CreatedDate = Parser.To( hashTable[ "CreatedDate" ], DateTime.UtcNow );
			Error = Parser.To( hashTable[ "Error" ], "" );
		}

		private const char BaseSeparator = '\u2002';
		private const char BaseTitleSeparator = '\u2003';

		[DataMember] public DateTime CreatedDate { get; protected set; }
		[DataMember] public int Id { get; set; }
		[DataMember] public MessageType MessageType { get; set; }
		[DataMember] public int SentUserId { get; set; }
		[DataMember] public string Text { get; set; }
		[DataMember] public string Title { get; set; }
		[DataMember] public int ToUserId { get; set; }

		public static List<Message> Deserialize( string s )
		{
			var result = new List<Message>();

			if ( !string.IsNullOrEmpty( s ) )
			{
				string[] messageArray = s.Split( BaseSeparator );
				result.AddRange( messageArray.Select( message => FromString( message ) ).Where( o => o != null ) );
			}

			return result;
		}

		public static Message FromString( string s )
		{
			if ( !string.IsNullOrEmpty( s ) )
			{
				var result = new Message();
				string[] messageParams = s.Split( BaseTitleSeparator );
				// With fewer than seven parts the result is a Message with default fields and the
				// current UTC time, not null.
				if ( messageParams.Length >= 7 )
				{
					result.Id = Parser.To( messageParams[ 0 ], 0 );
					result.SentUserId = Parser.To( messageParams[ 1 ], 0 );
					result.MessageType = Parser.To( messageParams[ 2 ], Models.MessageType.Text );
					result.Title = Parser.To( messageParams[ 3 ], "" );
					result.Text = Parser.To( messageParams[ 4 ], "" );
					result.CreatedDate = Parser.To( messageParams[ 5 ], DateTime.UtcNow );
					result.ToUserId = Parser.To( messageParams[ 6 ], 0 );
				}
				return result;
			}
			return null;
		}

		public static string Serialize( List<Message> messages )
		{
			var result = new StringBuilder();
			for ( int i = 0; i < messages.Count; i++ )
			{
				Message message = messages[ i ];
				// The message separator goes between items only; three messages give A, U+2002, B,
				// U+2002, C, and an empty list gives an empty string.
				result.AppendFormat( "{0}{1}", message, i == messages.Count - 1 ? "" : Convert.ToString( BaseSeparator, CultureInfo.InvariantCulture ) );
			}
			return result.ToString();
		}

		public override string ToString()
		{
			return string.Format( "{1}{0}{2}{0}{3}{0}{4}{0}{5}{0}{6}{0}{7}", BaseTitleSeparator, Id, SentUserId, (int)MessageType, Title, Text, CreatedDate, ToUserId );
		}
	}

	public enum MessageType
	{
		Command = 1,
		Text = 2
	}
}
