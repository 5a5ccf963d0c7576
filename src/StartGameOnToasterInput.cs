using SimpleSerialComConsole;
using UnityEngine;

public class StartGameOnToasterInput : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    
	}
    public LoadScene loadScene;
	
	// Update is called once per frame
	void Update () {
	    
	}

    void FixedUpdate()
    {
        ToasterState t = Toaster.Instance.getToaster();
        if (t.Lever || t.Bagel || t.Cancel || t.Frozen)
        {
            loadScene.loadScene("TestScene");
        }
    }
}
