using SimpleSerialComConsole;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class ShoesUpdater : MonoBehaviour {

    public ShoeState shoes = new ShoeState();

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void FixedUpdate()
    {
        shoes=Shoes.Instance.getShoe();
    }
}
