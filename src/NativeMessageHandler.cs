/*
 * Passes each string given to HandleMessage to every subscriber of the static onMessage event. The
 * empty default delegate keeps the call valid when nothing is subscribed.
 */
using UnityEngine;


public class NativeMessageHandler : MonoBehaviour {
    public static event System.Action<string> onMessage = delegate { };

    static NativeMessageHandler m_Instance;
    public static NativeMessageHandler instance
    {
        get { return m_Instance; }
    }

    void Awake()
    {
        m_Instance = this;
    }

    // Use this for initialization
    void Start () {
	
	}
	
	void HandleMessage(string message)
    {
        onMessage(message);
    }
}
