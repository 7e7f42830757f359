using Assets.Resources.Objects.Helicopters.Scripts.Info;

namespace Assets.Resources.Objects.Helicopters.Scripts
{
	/// <summary>
	/// Loads the prefabs of a helicopter model: the model itself and its cockpit (the model data's
	/// PrefabPath and CockpitPrefabPath).
	/// </summary>
	public static class HelicopterUtils
	{
		public static UnityEngine.Object LoadHelicopter(HelicopterModelType modelType)
		{
			var data = HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(modelType);
			return UnityEngine.Resources.Load(data.PrefabPath, typeof(UnityEngine.GameObject));
		}

		public static UnityEngine.Object LoadHelicopterCockpit(HelicopterModelType modelType)
		{
			var data = HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(modelType);
			return UnityEngine.Resources.Load(data.CockpitPrefabPath, typeof(UnityEngine.GameObject));
		}
	}
}
