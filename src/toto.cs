using UnityEngine;

/// <summary>
/// Debug helper: a left click logs the name of the first collider hit and disables it, so that
/// collider can no longer be hit.
/// </summary>
public class toto : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetMouseButtonDown(0)){ 
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition); 
			
			if(Physics.Raycast(ray, out hit)){ 
				if(hit.collider != null){
					
					Debug.Log(hit.collider.name);
					hit.collider.enabled = false;
				}
			}
			
		}
	}
}
