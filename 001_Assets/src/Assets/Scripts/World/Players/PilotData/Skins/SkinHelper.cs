using System.Collections.Generic;
using Assets.Resources.Objects.Helicopters.Scripts;
using Assets.Resources.Objects.Helicopters.Scripts.Info;
using Enums;
using UnityEngine;

namespace Assets.Scripts.World.Players.PilotData.Skins
{
	/// <summary>
	/// The paints a helicopter can have, their kinds, prices and resources, what the pilot owns,
	/// and buying a paint. Paints are bought per helicopter, for gold.
	/// </summary>
	public static class SkinHelper
	{
		public static SkinType GetSkinType(Skin skin)
		{
			switch (skin)
			{
				case Skin.DefaultStore:
					return SkinType.Special;
				case Skin.Ghost:
				case Skin.Ka85Ghost:
					return SkinType.Ghost;
				case Skin.Chaos:
					return SkinType.Chaos;
				case Skin.Individuality:
					return SkinType.Individuality;
				case Skin.Camouflage:
					return SkinType.Camouflage;
				default:
					return SkinType.Stock;
			}
		}

		/// <summary>
		/// The place of the kind's button in the row of six.
		/// </summary>
		public static int GetIndexForSkinType(SkinType skinType)
		{
			return (int)skinType;
		}

		/// <summary>
		/// Plain names: the text table has no key for paint kinds.
		/// </summary>
		public static string GetNameForSkinType(SkinType skinType)
		{
			return skinType.ToString();
		}

		public static Texture GetIconForSkinType(SkinType skinType)
		{
			return CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuSkin" + skinType];
		}

		/// <summary>
		/// The price in gold; the stock and store paints are not sold.
		/// </summary>
		public static int GetPriceForSkin(Skin skin)
		{
			switch (skin)
			{
				case Skin.Ghost:
				case Skin.Ka85Ghost:
					return 150;
				case Skin.Chaos:
				case Skin.Individuality:
					return 100;
				case Skin.Camouflage:
					return 50;
				default:
					return 0;
			}
		}

		/// <summary>
		/// Whether the selected helicopter has the paint: the stock paint always, the store paint
		/// when bought in the store, the others when bought.
		/// </summary>
		public static bool HasPilotSkin(Skin skin)
		{
			PilotHelicopter helicopter = Profile.Pilot.Helicopter;
			if (helicopter == null)
			{
				return false;
			}

			switch (skin)
			{
				case Skin.Default:
					return true;
				case Skin.DefaultStore:
					return helicopter.IsBoughtInStore;
				default:
					return helicopter.HasBoughtSkin(skin);
			}
		}

		public static bool HasPilotSticker(int stickerId)
		{
			return Profile.Pilot.StickersId.Contains(stickerId);
		}

		/// <summary>
		/// Buys the paint for the selected helicopter with gold and puts it on. Nothing happens when
		/// it is owned already or the gold is short.
		/// </summary>
		public static void BuySkin(Skin skin)
		{
			PilotHelicopter helicopter = Profile.Pilot.Helicopter;
			int price = GetPriceForSkin(skin);
			if (helicopter == null || HasPilotSkin(skin) || Profile.Pilot.Gold < price)
			{
				return;
			}

			Profile.Pilot.Gold -= price;
			helicopter.AddBoughtSkin(skin);
			helicopter.SelectedSkin = skin;
			NetworkManager.LogMoney(MoneyHistoryType.Income, string.Format("Skin_{0}_{1}", skin, helicopter.HelicopterModelType), -price, true);
		}

		/// <summary>
		/// The paints offered for a model, the stock paint first; the store paint only for a
		/// helicopter bought in the store. The Ka-85 has its own ghost paint.
		/// </summary>
		public static List<Skin> GetPossibleSkinList(HelicopterModelType helicopterModelType, bool isBoughtInStore)
		{
			var skins = new List<Skin> { Skin.Default };
			if (isBoughtInStore)
			{
				skins.Add(Skin.DefaultStore);
			}

			skins.Add(helicopterModelType == HelicopterModelType.Ka85 ? Skin.Ka85Ghost : Skin.Ghost);
			skins.Add(Skin.Chaos);
			skins.Add(Skin.Individuality);
			skins.Add(Skin.Camouflage);
			return skins;
		}

		/// <summary>
		/// The Ka-85 gets a whole material for each of its paints.
		/// </summary>
		public static string GetPathForKa85Material(Skin skin)
		{
			return "Objects/Helicopters/Materials/ka85_" + skin;
		}

		public static string GetDefaultStoreMaterialPath()
		{
			return "Objects/Helicopters/Materials/DefaultStore";
		}

		public static string GetSkinTexturePath(Skin skin, HelicopterModelType helicopterModelType)
		{
			return string.Format("Objects/Helicopters/Textures/{0}/{1}", HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(helicopterModelType).ModelName, skin);
		}
	}
}
