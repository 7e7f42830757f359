/*
 * Builds and caches the fixed data of each helicopter model. GetHelicopterModelTypeData looks the
 * model up in a static dictionary; on a miss, Create builds the data from its table and the result
 * is stored. Later calls for that model then return the same instance. CleareAllHelicopter empties
 * the cache, so the next lookup builds a fresh instance with the same values.
 * GetAllHelicopterModelTypes lists the enum values, and each of them has a case in Create.
 */
using System.Collections.Generic;
using Assets.Scripts.Utils.StoreKit;
using UnityEngine;

namespace Assets.Resources.Objects.Helicopters.Scripts.Info
{
	/// <summary>
	/// Gives the data of each helicopter model, made on first use and kept until
	/// CleareAllHelicopter.
	/// </summary>
	public static class HelicopterModelTypeDataFactory
	{
		/// <summary>
		/// Holds at most one instance per model. It is only filled on a miss in
		/// GetHelicopterModelTypeData and only emptied by CleareAllHelicopter.
		/// </summary>
		private static readonly Dictionary<HelicopterModelType, HelicopterModelTypeDataBase> createdData =
			new Dictionary<HelicopterModelType, HelicopterModelTypeDataBase>();

		public static HelicopterModelTypeDataBase GetHelicopterModelTypeData(HelicopterModelType helicopterModelType)
		{
			HelicopterModelTypeDataBase data;
			// On a miss, the data is built and stored before it is returned. Callers that later
			// ask for the same model therefore share one object, including any BackRotorAxis
			// change made in Create.
			if (!createdData.TryGetValue(helicopterModelType, out data))
			{
				data = Create(helicopterModelType);
				// Add cannot meet a duplicate key here, because TryGetValue just failed for this
				// key. If Create throws, nothing is stored, so every later call for that model
				// tries again and throws again.
				createdData.Add(helicopterModelType, data);
			}

			return data;
		}

		/// <summary>
		/// Drops the kept data (called when the menu is left for a game); it is made again when
		/// next asked for.
		/// </summary>
		public static void CleareAllHelicopter()
		{
			// Objects handed out before the clear stay valid for whoever holds them. Later lookups
			// return new instances, so an old and a new object for the same model are equal in
			// values but are not the same reference.
			createdData.Clear();
		}

		/// <summary>
		/// Every model, in numeric order.
		/// </summary>
		public static IEnumerable<HelicopterModelType> GetAllHelicopterModelTypes()
		{
			// Enum.GetValues returns a new array on each call, sorted by value. Here that is 0
			// (Ah1W) through 22 (Rah66Shambi).
			return (HelicopterModelType[])System.Enum.GetValues(typeof(HelicopterModelType));
		}

		/// <summary>
		/// Each column feeds the data class directly. For example, the MD 500's strength of 350
		/// becomes 350 * (100 + 10 * 3) / 100 = 455 hit points at Level3 through GetParameterValue.
		/// Its price of 20000, with gold false, is silver.
		/// </summary>
		private static HelicopterModelTypeDataBase Create(HelicopterModelType type)
		{
			// Columns: names, model name, rank, price, gold?, speed, strength (hit points), bullet,
			// rocket and missile damage, bullets, rockets, missiles, vertical speed, experience and
			// money multipliers, store product.
			switch (type)
			{
				case HelicopterModelType.Md500:
					return new HelicopterModelTypeDataBase(type, "MD 500", "MD 500", "md500", Rank.Private, 20000, false, 240, 350, 8, 30, 80, 400, 12, 2, 40f, 1.00f, 0.10f, HelicopterModelTypeDataBase.NoProduct);
				case HelicopterModelType.Uh1:
					return new HelicopterModelTypeDataBase(type, "UH-1 Iroquois", "UH-1", "uh1", Rank.Private, 60000, false, 230, 420, 9, 32, 85, 450, 14, 2, 34f, 1.03f, 0.10f, HelicopterModelTypeDataBase.NoProduct);
				case HelicopterModelType.Lynx:
					return new HelicopterModelTypeDataBase(type, "Westland Lynx", "Lynx", "lynx", Rank.Corporal, 120000, false, 260, 400, 10, 34, 90, 450, 14, 3, 38f, 1.06f, 0.11f, HelicopterModelTypeDataBase.NoProduct);
				case HelicopterModelType.W3A:
					return new HelicopterModelTypeDataBase(type, "W-3A Sokol", "W-3A", "w3a", Rank.Corporal, 180000, false, 250, 450, 10, 35, 90, 500, 16, 3, 36f, 1.09f, 0.11f, HelicopterModelTypeDataBase.NoProduct);
				case HelicopterModelType.As332:
					return new HelicopterModelTypeDataBase(type, "AS332 Super Puma", "AS332", "as332", Rank.Sergeant, 260000, false, 240, 520, 11, 36, 95, 500, 16, 3, 32f, 1.12f, 0.12f, HelicopterModelTypeDataBase.NoProduct);
				case HelicopterModelType.Mi8:
					return new HelicopterModelTypeDataBase(type, "Mi-8 Hip", "Mi-8", "mi8", Rank.Sergeant, 350000, false, 230, 560, 11, 38, 100, 550, 18, 3, 30f, 1.15f, 0.12f, HelicopterModelTypeDataBase.NoProduct);
				case HelicopterModelType.Ch14:
					return new HelicopterModelTypeDataBase(type, "CH-14", "CH-14", "ch14", Rank.StaffSergeant, 450000, false, 235, 600, 12, 40, 100, 550, 18, 4, 30f, 1.18f, 0.13f, HelicopterModelTypeDataBase.NoProduct);
				case HelicopterModelType.Csh2:
					return new HelicopterModelTypeDataBase(type, "CSH-2 Rooivalk", "CSH-2", "csh2", Rank.StaffSergeant, 600000, false, 270, 540, 13, 42, 110, 600, 20, 4, 38f, 1.21f, 0.13f, HelicopterModelTypeDataBase.NoProduct);
				case HelicopterModelType.Uh60:
					return new HelicopterModelTypeDataBase(type, "UH-60 Black Hawk", "UH-60", "uh60", Rank.SergeantMajor, 800000, false, 265, 580, 13, 44, 110, 600, 20, 4, 36f, 1.24f, 0.14f, Product.HelicopterUh60);
				case HelicopterModelType.Ah1W:
					return new HelicopterModelTypeDataBase(type, "AH-1W SuperCobra", "AH-1W", "ah1w", Rank.Lieutenant, 1000000, false, 280, 560, 14, 46, 120, 600, 22, 4, 40f, 1.27f, 0.14f, Product.HelicopterAh1W);
				case HelicopterModelType.Mi24:
					return new HelicopterModelTypeDataBase(type, "Mi-24 Hind", "Mi-24", "mi24", Rank.Lieutenant, 1200000, false, 275, 650, 14, 48, 120, 650, 24, 4, 34f, 1.30f, 0.15f, HelicopterModelTypeDataBase.NoProduct);
				case HelicopterModelType.Z10:
					return new HelicopterModelTypeDataBase(type, "Z-10", "Z-10", "z10", Rank.FirstLieutenant, 1500000, false, 285, 600, 15, 50, 130, 650, 24, 5, 40f, 1.33f, 0.15f, Product.HelicopterZ10);
				case HelicopterModelType.Ka50:
					return new HelicopterModelTypeDataBase(type, "Ka-50 Black Shark", "Ka-50", "ka50", Rank.Captain, 1800000, false, 295, 620, 15, 52, 130, 650, 26, 5, 42f, 1.36f, 0.16f, Product.HelicopterKa50);
				case HelicopterModelType.Pah2:
					return new HelicopterModelTypeDataBase(type, "PAH-2 Tiger", "PAH-2", "pah2", Rank.Captain, 2100000, false, 290, 640, 16, 54, 140, 700, 26, 5, 40f, 1.39f, 0.16f, Product.HelicopterPah2);
				case HelicopterModelType.Mi28:
					return new HelicopterModelTypeDataBase(type, "Mi-28 Havoc", "Mi-28", "mi28", Rank.Major, 2500000, false, 285, 700, 16, 56, 140, 700, 28, 6, 38f, 1.42f, 0.17f, Product.HelicopterMi28);
				case HelicopterModelType.Ah64:
					return new HelicopterModelTypeDataBase(type, "AH-64 Apache", "AH-64", "ah64", Rank.Major, 2900000, false, 290, 720, 17, 58, 150, 700, 28, 6, 40f, 1.45f, 0.17f, Product.HelicopterAh64);
				case HelicopterModelType.Ka52:
					return new HelicopterModelTypeDataBase(type, "Ka-52 Alligator", "Ka-52", "ka52", Rank.LieutenantColonel, 3400000, false, 300, 740, 17, 60, 150, 750, 30, 6, 42f, 1.48f, 0.18f, Product.HelicopterKa52);
				case HelicopterModelType.At99:
					return new HelicopterModelTypeDataBase(type, "AT-99 Scorpion", "AT-99", "at99", Rank.Colonel, 4000000, false, 310, 760, 18, 62, 160, 750, 32, 6, 44f, 1.51f, 0.18f, Product.HelicopterAt99);
				case HelicopterModelType.Rah66:
					return new HelicopterModelTypeDataBase(type, "RAH-66 Comanche", "RAH-66", "rah66", Rank.Colonel, 4600000, false, 320, 720, 18, 64, 170, 750, 32, 7, 46f, 1.54f, 0.19f, Product.HelicopterRah66);
				case HelicopterModelType.Ka58:
					// The last three sold models have gold prices (true), which is why their costs
					// are in the hundreds rather than the millions.
					return new HelicopterModelTypeDataBase(type, "Ka-58 Black Ghost", "Ka-58", "ka58", Rank.BrigadierGeneral, 600, true, 330, 780, 19, 66, 180, 800, 34, 7, 46f, 1.57f, 0.19f, Product.HelicopterKa58);
				case HelicopterModelType.X2:
				{
					// BackRotorAxis has an internal setter, so it can be changed after
					// construction; the constructor sets Vector3.right for every model.
					var x2 = new HelicopterModelTypeDataBase(type, "Sikorsky X2", "X2", "x2", Rank.MajorGeneral, 900, true, 360, 760, 19, 68, 180, 800, 36, 7, 48f, 1.60f, 0.20f, Product.HelicopterX2);
					// The X2 is pushed by a propeller at the tail, which turns about the length of
					// the body.
					x2.BackRotorAxis = Vector3.forward;
					return x2;
				}
				case HelicopterModelType.Ka85:
					// The Ka-85 has the highest stats in the table: for example, 850 strength and
					// 40 rockets.
					return new HelicopterModelTypeDataBase(type, "Ka-85", "Ka-85", "ka85", Rank.LieutenantGeneral, 1200, true, 340, 850, 20, 70, 200, 800, 40, 8, 46f, 1.63f, 0.20f, Product.HelicopterKa85);
				case HelicopterModelType.Rah66Shambi:
					// Not sold (price 0): it is only ever given.
					return new HelicopterModelTypeDataBase(type, "RAH-66 Shambi", "Shambi", "rah66shambi", Rank.General, 0, false, 330, 760, 19, 66, 180, 800, 34, 7, 46f, 1.57f, 0.19f, HelicopterModelTypeDataBase.NoProduct);
				// This is reached only by a value outside the enum's named members, such as a cast
				// integer received over the network.
				default:
					throw new System.ArgumentOutOfRangeException("type", type, "No data for this helicopter model.");
			}
		}
	}
}
