/*
 * Gives a MonoBehaviour type one shared instance, found in the scene or created on a new
 * GameObject on first access, and optionally kept across scene loads. Instance takes a lock, then
 * initializes lazily. Awake lets a persistent copy claim or reject the slot, and OnDestroy clears
 * it.
 */
using UnityEngine;

public class SingletonBehaviour<T> : MonoBehaviour where T : MonoBehaviour {

    [SerializeField]
    protected bool _isPersistant = false;
    protected static T _instance = null;

    private static object _lock = new object();
    public static T Instance {
        get {
            lock (_lock) {
                Initialize();

                return _instance;
            }
        }
    }

    public static void Initialize() {
        if (_instance == null) {
            _instance = (T)FindObjectOfType(typeof(T));

            if (_instance == null) {
                GameObject go = new GameObject("_" + typeof(T).ToString());
                _instance = go.AddComponent<T>();

                // A freshly created instance is notified through SendMessage, and no receiver is
                // required.
                go.SendMessage("SingletonInstanceCreated", SendMessageOptions.DontRequireReceiver);
            }

        }

    }

    public static bool HasInstance() {

        return _instance != null;
    }

    protected void Awake() {
        PersistantCheck();
    }

    protected void OnDestroy() {
        _instance = null;
    }

    protected void PersistantCheck() {
        if (_isPersistant) {
            this.gameObject.name = "_Persistant." + typeof(T).ToString();

            if (_instance != null) {
                if (_instance.gameObject.GetInstanceID() != this.gameObject.GetInstanceID()) {
                    // A second persistent copy destroys its own GameObject, but DontDestroyOnLoad
                    // below still runs on it.
                    Destroy(this.gameObject);
                }
            } else {
                _instance = this.gameObject.GetComponent<T>();
                this.SendMessage("SingletonInstanceCreated", SendMessageOptions.DontRequireReceiver);
            }

            DontDestroyOnLoad(this.gameObject);
        }
    }

}
