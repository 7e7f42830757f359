using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using GameCenterUtils.Models;
using Xunit;

namespace Game.Tests.Models
{
	public class GameCenterModelTests
	{
		private class HashtableUser : User
		{
			public HashtableUser(Hashtable hashtable) : base(hashtable)
			{
			}
		}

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

			var full = new User(Row("Id", 6, "Name", "Bob", "Description", "d", "StatusId", 3, "FacebookUserId", " 77 ", "UserProfileId", 12, "UnreadGiftsCount", 2));
			Assert.Equal(RequestStatus.Accepted, full.RequestStatus);
			Assert.Equal("77", full.FBUserId);
			Assert.Equal(12, full.UserId);
			Assert.Equal(2, full.UnreadGiftsCount);

			Assert.Equal(RequestStatus.Any, new User(Row("Id", 1, "Name", "x", "Description", "", "StatusId", 42)).RequestStatus);

			var error = new User(Row("Error", "no such user", "Id", 9));
			Assert.True(error.HasError);
			Assert.Equal("no such user", error.Error);
			Assert.Equal(0, error.Id);
		}

		[Fact]
		public void UserReadsAHashtable()
		{
			var user = new HashtableUser(new Hashtable { { "Id", 3 }, { "Name", "Cy" }, { "IsOnline", "true" }, { "RequestStatus", "2" }, { "UserId", "15" } });

			Assert.Equal(3, user.Id);
			Assert.True(user.IsOnline);
			Assert.Equal(RequestStatus.Rejected, user.RequestStatus);
			Assert.Equal(15, user.UserId);
			Assert.Equal("", user.Description);
			Assert.False(user.HasError);
		}

		[Fact]
		public void MessagesRoundTripThroughTheirTextForm()
		{
			var first = Message.FromString(new Message { Id = 1, SentUserId = 2, ToUserId = 3, MessageType = MessageType.Command, Title = "t", Text = "hello" }.ToString());
			Assert.Equal(1, first.Id);
			Assert.Equal(3, first.ToUserId);
			Assert.Equal(MessageType.Command, first.MessageType);
			Assert.Equal("hello", first.Text);

			var list = Message.Deserialize(Message.Serialize(new List<Message> { first, new Message { Id = 4, Text = "bye" } }));
			Assert.Equal(2, list.Count);
			Assert.Equal("bye", list[1].Text);
			Assert.Equal(MessageType.Text, list[1].MessageType);
			Assert.Null(Message.FromString(""));
			Assert.Empty(Message.Deserialize(null));
		}

		[Fact]
		public void StickerImagesRoundTripInBothForms()
		{
			var sticker = new Sticker { Context = new byte[] { 1, 2, 200 }, ContextBase64 = new byte[] { 9, 8, 7, 255 } };

			Assert.Equal(new byte[] { 1, 2, 200 }, sticker.Context);
			Assert.Equal(new byte[] { 9, 8, 7, 255 }, sticker.ContextBase64);
			Assert.Empty(new Sticker().Preview);

			var copy = JsonUtils.DeserializeJson<Sticker>(JsonUtils.SerializeToJson(sticker));
			Assert.Equal(new byte[] { 9, 8, 7, 255 }, copy.ContextBase64);
		}

		[Fact]
		public void GiftReadsTheColumnsItHas()
		{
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
