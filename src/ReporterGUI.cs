using UnityEngine;

/// <summary>
/// Forwards each OnGUI call to the Reporter component on the same GameObject.
/// </summary>
public class ReporterGUI : MonoBehaviour {
    private Reporter reporter;

    void Awake() {
        this.reporter = this.gameObject.GetComponent<Reporter>();
    }

    void OnGUI() {
        this.reporter.OnGUIDraw();
    }
}
