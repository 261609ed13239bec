using UnityEngine;

public class test : MonoBehaviour
{

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Public and parameterless so a UI Button OnClick can bind it.
    /// </summary>
    public void toto()
    {
        print("toto");

    }
}
