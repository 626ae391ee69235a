using UnityEngine;

/*
 * Code for the text that displays over the ghoulies, correlating to the
 *  combination of spotlight colors needed to turn the ghoulies back into
 *  normal.
 */

public class GhoulieText : MonoBehaviour {
    
    public GUIText ghoulieText = new GUIText ();
    private string combo = "rrr";
    private string color1 = string.Empty;
    private string color2 = string.Empty;
    private string color3 = string.Empty;
    private GameObject tagged;
	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {
        //  spotlight stuff -- from Pickup script
        GameObject spotlight = GameObject.FindWithTag("MainCamera").GetComponent<PickUp>().spotlight;
        // 256 is the bit for layer 8, so the ray hits every layer except 8.
        LayerMask mask = ~256;    // ignores layer 8 only
        Debug.DrawRay (spotlight.transform.position, spotlight.transform.forward, Color.green);

        // The previous target is cleared each frame, so the text shows only while the spotlight
        // stays on a ghoulie.
        if(tagged != null){
            color1 = string.Empty;
            color2 = string.Empty;
            color3 = string.Empty;
            combo = string.Empty;
            tagged = null;
        }

        // find what tag is being hit by the spotlight
        RaycastHit hit;
        if(Physics.Raycast (new Ray(spotlight.transform.position, spotlight.transform.forward), out hit, 500, mask))
        {
            if(hit.collider.gameObject.layer ==10) //ghosties layer
            {   tagged = hit.collider.gameObject;   //tagged object is the ghoulie

                combo = tagged.GetComponent<GhoulieBehavior>().colorCombo;
                // The third color is read at index 2, so a combo of exactly two characters would
                // overflow this check.
                if(combo.Length>1){ 
                    //red blue green color combo
                    if(combo.Substring(0,1)=="r"){color1 = "Red";}
                    else if(combo.Substring(0,1)=="b"){color1 = "Blue";}
                    else{ color1 = "Green";}

                    // Any character other than r or b is shown as Green.
                    if(combo.Substring(1,1)=="r"){color2 = "Red";}
                    else if(combo.Substring(1,1)=="b"){color2 = "Blue";}
                    else{ color2 = "Green";}

                    if(combo.Substring(2,1)=="r"){color3 = "Red";}
                    else if(combo.Substring(2,1)=="b"){color3 = "Blue";}
                    else{ color3 = "Green";}
                }
            } 
            
        }
	}


    void OnGUI () {
       if(tagged!=null)
       {                
            // only point at where it is removed at
            if(tagged.GetComponent<GhoulieBehavior>().step1 == 0)
            { ghoulieText.text = 
              color1 +" "
            + color2 +" "        
            + color3;
            }
            else if(tagged.GetComponent<GhoulieBehavior>().step1 == 1)
            { ghoulieText.text = 
              color2 +" "        
            + color3;
            }
            else if(tagged.GetComponent<GhoulieBehavior>().step1 == 2)
            { ghoulieText.text = 
                  color3;
            }
       }
       else{ ghoulieText.text = string.Empty; }
    }   
}
