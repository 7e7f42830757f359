/*
 * Holds a user profile with its unread counters and request status, serialized through its data
 * contract and filled from a database row or a hashtable. An Error column in the row makes Error
 * the only field set. Id, Name and Description are required columns. Every other column is
 * optional and keeps its default when absent, and IsOnline is read only from the hashtable.
 */
using System.Collections;
using System.Data;
using System.Runtime.Serialization;
using UnityUtils;

namespace GameCenterUtils.Models
{
	[DataContract]
	public class User : JsonBase
	{
		public User(){}

		public User( DataRow dataRow )
		{
			if( dataRow.Table.Columns.Contains( "Error" ) ) 
			{
				Error = Parser.To( dataRow[ "Error" ], "" );
				return;
			}
			Id = Parser.To( dataRow[ "Id" ], 0 );
			Name = Parser.To( dataRow[ "Name" ], "" );
			Description = Parser.To( dataRow[ "Description" ], "" );
			// Row columns are renamed on the way in: StatusId feeds RequestStatus, FacebookUserId
			// feeds FBUserId, and UserProfileId feeds UserId.
			if(dataRow.Table.Columns.Contains("StatusId"))
				RequestStatus = Parser.To( dataRow[ "StatusId" ], Models.RequestStatus.Any);
			if( dataRow.Table.Columns.Contains( "UnreadMessagesCount" ) )
				UnreadMessagesCount = Parser.To( dataRow[ "UnreadMessagesCount" ], 0 );
			if( dataRow.Table.Columns.Contains( "UnreadCommandsCount" ) )
				UnreadCommandsCount = Parser.To( dataRow[ "UnreadCommandsCount" ], 0 );
			if( dataRow.Table.Columns.Contains( "FriendRequestsCount" ) )
				FriendRequestsCount = Parser.To( dataRow[ "FriendRequestsCount" ], 0 );
			// The Facebook id is trimmed here but not in the hashtable constructor.
			if( dataRow.Table.Columns.Contains( "FacebookUserId" ) )
				FBUserId = Parser.To( dataRow[ "FacebookUserId" ], "" ).Trim();
			if( dataRow.Table.Columns.Contains( "UserProfileId" ) )
				UserId = Parser.To( dataRow[ "UserProfileId" ], 0 );
			if( dataRow.Table.Columns.Contains( "UnreadGiftsCount" ) )
				UnreadGiftsCount = Parser.To( dataRow[ "UnreadGiftsCount" ], 0 );
		}

		public User( string error ) : base( error ) {}
		/// <summary>
		/// Hashtable keys use the property names, and RequestStatus falls back to Any.
		/// </summary>
		protected User( Hashtable hashTable )
		{
			Id = Parser.To( hashTable[ "Id" ], 0 );
			Name = Parser.To( hashTable[ "Name" ], "" );
			Description = Parser.To( hashTable[ "Description" ], "" );
			IsOnline = Parser.To( hashTable[ "IsOnline" ], false );
			RequestStatus = Parser.To( hashTable[ "RequestStatus" ], Models.RequestStatus.Any);
			UnreadMessagesCount = Parser.To( hashTable[ "UnreadMessagesCount" ], 0 );
			FBUserId = Parser.To( hashTable[ "FBUserId" ], "" );
			UserId = Parser.To( hashTable[ "UserId" ], 0 );
			UnreadCommandsCount = Parser.To( hashTable[ "UnreadCommandsCount" ], 0 );
			FriendRequestsCount = Parser.To( hashTable[ "FriendRequestsCount" ], 0 );
			UnreadGiftsCount = Parser.To( hashTable[ "UnreadGiftsCount" ], 0 );
			Error = Parser.To( hashTable[ "Error" ], "" );
		}

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public int FriendRequestsCount { get; set; }

		[DataMember]
		public int UnreadGiftsCount { get; set; }

		[DataMember]
		public int Id { get; set; }

		[DataMember]
		public bool IsOnline { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public RequestStatus RequestStatus { get; set; }

		[DataMember]
		public int UnreadCommandsCount { get; set; }

		[DataMember]
		public int UnreadMessagesCount { get; set; }

		[DataMember]
		public string FBUserId { get; set; }

		[DataMember]
		public int UserId { get; set; }
	}
}
