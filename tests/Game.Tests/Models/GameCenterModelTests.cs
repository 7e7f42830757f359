/*
 * Tests that User and Gift fill their properties from a single DataRow, covering absent optional
 * columns, DBNull values, unrecognised status ids and rows that carry an Error column. Each case
 * builds its row through the Row helper.
 */
using System;
using System.Data;
using GameCenterUtils.Models;
using Xunit;

namespace Game.Tests.Models
{
	public class GameCenterModelTests
	{
		/// <summary>
		/// Takes alternating column-name and value arguments and builds a one-row table. Each
		/// column is typed from its value, and a DBNull value gets a string column so the row can
		/// still hold it.
		/// </summary>
		private static DataRow Row(params object[] columnsAndValues)
		{
			var table = new DataTable();
			for (int i = 0; i < columnsAndValues.Length; i += 2)
				table.Columns.Add((string)columnsAndValues[i], columnsAndValues[i + 1] is DBNull ? typeof(string) : columnsAndValues[i + 1].GetType());
			DataRow row = table.NewRow();
			for (int i = 0; i < columnsAndValues.Length; i += 2)
				row[i / 2] = columnsAndValues[i + 1];
			table.Rows.Add(row);
			return row;
		}

		[Fact]
		public void UserReadsRequiredOptionalAndErrorRows()
		{
			var plain = new User(Row("Id", 5, "Name", "Ann", "Description", DBNull.Value));
			Assert.Equal(5, plain.Id);
			Assert.Equal("Ann", plain.Name);
			Assert.Equal("", plain.Description);
			Assert.Equal(RequestStatus.Any, plain.RequestStatus);
			Assert.False(plain.HasError);

			// The expected "77" shows that the surrounding spaces in FacebookUserId are trimmed.
			var full = new User(Row("Id", 6, "Name", "Bob", "Description", "d", "StatusId", 3, "FacebookUserId", " 77 ", "UserProfileId", 12, "UnreadGiftsCount", 2));
			Assert.Equal(RequestStatus.Accepted, full.RequestStatus);
			Assert.Equal("77", full.FBUserId);
			Assert.Equal(12, full.UserId);
			Assert.Equal(2, full.UnreadGiftsCount);

			// An unmapped StatusId such as 42 falls back to RequestStatus.Any rather than
			// throwing.
			Assert.Equal(RequestStatus.Any, new User(Row("Id", 1, "Name", "x", "Description", "", "StatusId", 42)).RequestStatus);

			// When an Error column is present, the other columns are left unread, so Id stays 0
			// even though the row holds 9.
			var error = new User(Row("Error", "no such user", "Id", 9));
			Assert.True(error.HasError);
			Assert.Equal("no such user", error.Error);
			Assert.Equal(0, error.Id);
		}

		[Fact]
		public void GiftReadsTheColumnsItHas()
		{
			// A Date that cannot be parsed yields null, and a missing sender column leaves
			// GCSenderUserId at 0.
			var gift = new Gift(Row("id", 4, "ProductId", 7, "Status", 2, "Date", "not a date"));

			Assert.Equal(4, gift.Id);
			Assert.Equal(7, gift.ProductId);
			Assert.Equal(2, gift.Status);
			Assert.Equal(0, gift.GCSenderUserId);
			Assert.Null(gift.Date);
			Assert.Equal("gone", new Gift(Row("Error", "gone")).Error);
		}
	}
}
