using UnityEngine;

public class ShowHelpInfo : MonoBehaviour {

    public string[] helpInfo;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnGUI()
    {
        float position = 0;
        foreach(string info in helpInfo)
        {
            // Each entry is a row 20 pixels below the last; the third row starts at y=45.
            GUI.Label(new Rect(5, position * 20 + 5, 1000, 22), info);
            position++;
        }
    }
}
