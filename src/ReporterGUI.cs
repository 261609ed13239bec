/*
 * Forwards every OnGUI call to the Reporter on the same object, which Awake fetches.
 */
using UnityEngine;

public class ReporterGUI : MonoBehaviour {
	private Reporter reporter;

	#region Unity lifecycle functions

	private void Awake () {
        reporter = gameObject.GetComponent<Reporter>();
	}

    private void OnGUI()
    {
        reporter.OnGUIDraw();
	}

    #endregion
}
