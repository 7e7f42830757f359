using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The base of the game's components. It caches the Transform and the AudioSource, gives the
/// engine messages as virtual methods to override (Awake, Start, Update and the collision
/// messages), and offers a few helpers: loading and placing a prefab, switching an object with all
/// its children, and the game's error log.
/// </summary>
public class UnityBehaviour : MonoBehaviour
{
	private static readonly object LogLock = new object();

	private Transform cachedTransform;
	private AudioSource cachedAudio;

	/// <summary>
	/// The component's Transform, looked up once.
	/// </summary>
	public Transform Transform
	{
		get
		{
			if (cachedTransform == null)
			{
				cachedTransform = transform;
			}
			return cachedTransform;
		}
	}

	/// <summary>
	/// The AudioSource on this object (null when it has none), looked up once it is found.
	/// </summary>
	public AudioSource Audio
	{
		get
		{
			if (cachedAudio == null)
			{
				cachedAudio = GetComponent<AudioSource>();
			}
			return cachedAudio;
		}
	}

	/// <summary>
	/// Whether the engine runs this component's Update (the component's enabled flag).
	/// </summary>
	public bool Enabled
	{
		get { return enabled; }
		set { enabled = value; }
	}

	/// <summary>
	/// Activates or deactivates the object and every object below it, each one itself.
	/// </summary>
	public static void SetActiveWithAllChild(GameObject gameObject, bool isActive)
	{
		gameObject.SetActive(isActive);
		foreach (Transform child in gameObject.transform)
		{
			SetActiveWithAllChild(child.gameObject, isActive);
		}
	}

	/// <summary>
	/// Writes an error to the debug log and appends it, with its details, to the game's error log
	/// file (error&lt;version&gt;.log in the persistent data folder). Callable from any thread.
	/// </summary>
	public static void WriteToLog(string message, string details = null)
	{
		string text = details == null ? message : message + Environment.NewLine + details;
		lock (LogLock)
		{
			Debug.LogError(text);
			string logFile = Path.Combine(Application.persistentDataPath, "error" + Options.Version.Replace(".", "_") + ".log");
			FileWrapper.AppendAllText(logFile, DateTime.UtcNow.ToString("u") + " " + text + Environment.NewLine);
		}
	}

	/// <summary>
	/// Makes an instance of the prefab at the Resources path, placed as given.
	/// </summary>
	public GameObject InstantiateObject(string path, Vector3 position, Quaternion rotation)
	{
		return (GameObject)Instantiate(Resources.Load(path, typeof(GameObject)), position, rotation);
	}

	protected virtual void Awake()
	{
	}

	protected virtual void Start()
	{
	}

	protected virtual void Update()
	{
	}

	protected virtual void OnCollisionEnter(Collision collision)
	{
	}

	protected virtual void OnCollisionStay(Collision collision)
	{
	}
}
