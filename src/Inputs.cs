/*
 * Sets up cInput once. In the first scene, and only if no Menu key exists yet, it hands the three
 * GUI skins and the click sound to cInput. It then registers default keys and axes for movement,
 * looking, actions, glove choice and pause.
 */
using UnityEngine;

public class Inputs : MonoBehaviour 
{
	public static string Level;

	public GUISkin Skin;
	public GUISkin SkinII;
	public GUISkin SkinIII;

	public AudioClip Click;
	
	void Awake()
	{
	 // Running only in scene 0 and skipping once Menu is defined keeps a later Awake from
	 // registering the defaults again.
	 if(Application.loadedLevel > 0) return;
     if(cInput.IsKeyDefined("Menu"))  return;


	 cInput.cSkin = Skin;
     // Each reference on this component is cleared once cInput holds it.
     Skin         = null;
		
     cInput.Clear();

     cInput.cSkinII   = SkinII;
     SkinII           = null;

     cInput.cSkinIII  = SkinIII;
     SkinIII          = null;

     cInput.cClick    = Click;
     Click            = null;


	 cInput.SetKey("Move Left",   Keys.A, Keys.None);
     cInput.SetKey("Move Right",  Keys.D, Keys.None);
     cInput.SetKey("Move Back",   Keys.S, Keys.None);
     cInput.SetKey("Move On",     Keys.W, Keys.None);
	 cInput.SetKey("Look Left",  Keys.MouseLeft, Keys.None);
     cInput.SetKey("Look Right", Keys.MouseRight, Keys.None);
     cInput.SetKey("Look Down",   Keys.MouseDown, Keys.None);
     cInput.SetKey("Look Up",     Keys.MouseUp, Keys.None);
		 
     // Each axis names two keys registered just above, so the keys are set before the axes.
     cInput.SetAxis("Horizontal Move", "Move Left", "Move Right");
     cInput.SetAxis("Vertical Move", "Move Back", "Move On");
     cInput.SetAxis("Horizontal Look", "Look Left", "Look Right");
     cInput.SetAxis("Vertical Look", "Look Down", "Look Up");

     cInput.SetKey("Crouch",   Keys.LeftControl, Keys.None);
     cInput.SetKey("Run",   Keys.LeftShift, Keys.None);
     cInput.SetKey("Jump", Keys.Space, Keys.None);

     cInput.SetKey("Grab", Keys.F, Keys.None);
     cInput.SetKey("Interact", Keys.Mouse0, Keys.None);
     cInput.SetKey("Menu", Keys.Mouse1, Keys.None);

     cInput.SetKey("Free-Hands", Keys.Alpha1, Keys.None);
     cInput.SetKey("Glove A", Keys.Alpha2, Keys.None);
     cInput.SetKey("Glove B", Keys.Alpha3, Keys.None);
     cInput.SetKey("Glove C", Keys.Alpha4, Keys.None);

     cInput.SetKey("Last Glove", Keys.Z, Keys.None);
     cInput.SetKey("Next Glove", Keys.X, Keys.None);

     cInput.SetKey("Pause Game", Keys.F5, Keys.None);
	}
}
