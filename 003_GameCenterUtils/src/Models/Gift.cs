/*
 * Holds one gift record that is serialized through its data contract and can be filled from a
 * database row; when the row has an Error column only Error is copied, otherwise each known column
 * that is present overrides its default.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using UnityUtils;

namespace GameCenterUtils.Models
{
	[DataContract]
	public class Gift : JsonBase
	{
		[DataMember]
		public int Id { get; set; }

		/// <summary>
		/// Without a DataMember attribute, Date is left out of data-contract serialization.
		/// </summary>
		public DateTime? Date { get; set; }

		[DataMember]
		public int GCSenderUserId { get; set; }

		[DataMember]
		public int GCRecipientUserId { get; set; }

		[DataMember]
		public int ProductCategoryId { get; set; }

		[DataMember]
		public int ProductId { get; set; }

		[DataMember]
		public int Status { get; set; }

		public Gift(){}
		public Gift( string error ) : base( error ) {}

		public Gift( DataRow dataRow )
		{
			if( dataRow.Table.Columns.Contains( "Error" ) )
			{
				Error = Parser.To( dataRow[ "Error" ], "" );
				return;
			}

			// Every column from here on is optional; one that is absent leaves its property at 0
			// or, for Date, null.
			if(dataRow.Table.Columns.Contains("id"))
				Id = Parser.To( dataRow[ "id" ], 0 );

			if(dataRow.Table.Columns.Contains("ProductCategoryId"))
				ProductCategoryId = Parser.To(dataRow["ProductCategoryId"], 0);

			if(dataRow.Table.Columns.Contains("ProductId"))
				ProductId = Parser.To(dataRow["ProductId"], 0);

			if(dataRow.Table.Columns.Contains("GCRecipientUserId"))
				GCRecipientUserId = Parser.To(dataRow["GCRecipientUserId"], 0);

			if(dataRow.Table.Columns.Contains("GCSenderUserId"))
				GCSenderUserId = Parser.To(dataRow["GCSenderUserId"], 0);

			if(dataRow.Table.Columns.Contains("Status"))
				Status = Parser.To(dataRow["Status"], 0);

			if(dataRow.Table.Columns.Contains("Date"))
				Date = Parser.To<DateTime?>(dataRow["Date"], null);
		}
	}
}
