using Assets.Resources.Objects.Helicopters.Scripts;
using Assets.Scripts.Utils;
using Assets.Scripts.World.Players.PilotData.Skins;
using UnityEngine;

namespace Irrelevant.Assets.Scripts.GuiMenu
{
	public static partial class GuiMenuCommon
	{
		/// <summary>
		/// The helicopter model shown in the menus (the hangar scene). It is made from the
		/// helicopter prefab (HelicopterUtils.LoadHelicopter) at the scene's origin and dressed
		/// like the in-game model: the skin's texture (or the whole material for the Ka85's own
		/// skins and the store skin) on bodyObject/body and its wheels, and the sticker in the
		/// material's _StickerTex. Skins and stickers can be tried on and are put back by
		/// InitializeHelicopter.
		/// </summary>
		public static class Helicopter
		{
			private const string BodyObjectName = "bodyObject";
			private const string BodyName = "body";
			private const string StickerTextureName = "_StickerTex";
			private static readonly string[] WheelNames = { "Wheel", "wheel closed" };

			private static GameObject model;
			private static HelicopterModelType modelType;
			private static int shownStickerId;

			/// <summary>The model in the scene, or null when there is none.</summary>
			internal static GameObject Model
			{
				get { return model; }
			}

			/// <summary>Shows the pilot's current helicopter with its own skin and sticker.</summary>
			public static void InitializeHelicopter()
			{
				if (Profile.NoPilots || Profile.Pilot.NoHelicopters)
				{
					DestroyModel();
					return;
				}
				InitializeHelicopter(Profile.Pilot.HelicopterModelType);
			}

			/// <summary>
			/// Shows a helicopter of the model; the pilot's skin and sticker when it is the pilot's
			/// current helicopter, else the default skin. A model of another type is replaced and
			/// keeps the turn the player gave it.
			/// </summary>
			public static void InitializeHelicopter(HelicopterModelType helicopterModelType)
			{
				Quaternion rotation = Quaternion.identity;
				if (model != null && modelType != helicopterModelType)
				{
					rotation = model.transform.rotation;
					DestroyModel();
				}

				if (model == null)
				{
					model = UnityEngine.Object.Instantiate(HelicopterUtils.LoadHelicopter(helicopterModelType), Vector3.zero, rotation) as GameObject;
					modelType = helicopterModelType;
				}

				bool isPilotsHelicopter = !Profile.NoPilots && !Profile.Pilot.NoHelicopters
										  && Profile.Pilot.HelicopterModelType == helicopterModelType;
				ChangeTexture(isPilotsHelicopter ? Profile.Pilot.Helicopter.SelectedSkin : Skin.Default, helicopterModelType);
				ChangeSticker(isPilotsHelicopter ? Profile.Pilot.Helicopter.StickerId : 0);
			}

			/// <summary>Puts the skin on the model (of that helicopter type).</summary>
			public static void ChangeTexture(Skin skin, HelicopterModelType helicopterModelType)
			{
				MeshRenderer bodyRenderer = GetBodyRenderer();
				if (bodyRenderer == null)
				{
					return;
				}

				if (helicopterModelType == HelicopterModelType.Ka85 && skin != Skin.Default && skin != Skin.DefaultStore && skin != Skin.Ka85Ghost)
				{
					bodyRenderer.material = LoadMaterial(SkinHelper.GetPathForKa85Material(skin));
				}
				else
				{
					if (skin == Skin.DefaultStore)
					{
						bodyRenderer.material = LoadMaterial(SkinHelper.GetDefaultStoreMaterialPath());
					}

					// A skin with no texture for this type falls back to the default skin's texture.
					Object texture = UnityEngine.Resources.Load(SkinHelper.GetSkinTexturePath(skin, helicopterModelType))
									 ?? UnityEngine.Resources.Load(SkinHelper.GetSkinTexturePath(Skin.Default, helicopterModelType));
					bodyRenderer.material.mainTexture = texture as Texture;
				}

				ChangeSticker(shownStickerId);
			}

			/// <summary>Puts the sticker on the model; 0 or less takes it off.</summary>
			public static void ChangeSticker(int stickerId)
			{
				shownStickerId = stickerId;
				MeshRenderer bodyRenderer = GetBodyRenderer();
				if (bodyRenderer == null)
				{
					return;
				}

				Texture sticker = stickerId > 0 ? StickersUtils.GetStickerById(stickerId) : null;
				bodyRenderer.material.SetTexture(StickerTextureName, sticker);
				ShareMaterialWithWheels(bodyRenderer);
			}

			private static MeshRenderer GetBodyRenderer()
			{
				if (model == null)
				{
					return null;
				}
				Transform bodyObject = model.transform.FindChild(BodyObjectName);
				Transform body = bodyObject != null ? bodyObject.FindChild(BodyName) : null;
				return body != null ? body.GetComponent<MeshRenderer>() : null;
			}

			/// <summary>The wheels wear the body's material, as on the in-game model.</summary>
			private static void ShareMaterialWithWheels(MeshRenderer bodyRenderer)
			{
				foreach (string wheelName in WheelNames)
				{
					Transform wheel = bodyRenderer.transform.FindChild(wheelName);
					Renderer wheelRenderer = wheel != null ? wheel.GetComponent<Renderer>() : null;
					if (wheelRenderer != null)
					{
						wheelRenderer.material = bodyRenderer.material;
					}
				}
			}

			private static Material LoadMaterial(string path)
			{
				return UnityEngine.Resources.Load(path, typeof(Material)) as Material;
			}

			private static void DestroyModel()
			{
				if (model != null)
				{
					UnityEngine.Object.Destroy(model);
				}
				model = null;
			}
		}
	}
}
