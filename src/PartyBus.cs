/*
 * Applies a car's saved paint and wheel textures to the body, optional second body and wheel
 * materials. The car's GDECarData record is looked up by CarName. After one refresh in Awake it
 * listens for notifications named after its three refresh methods: the saved look, or the
 * temporary paint or wheel used for previews. Setting canFresh to false makes every refresh do
 * nothing.
 */
using UnityEngine;
using GameDataEditor;

public class PartyBus : MonoBehaviour {
    public Material body;
	public Material body2;
    public Material wheel;
    public bool canFresh=true;
	public string CarName = "car1";
	// Use this for initialization
	void Awake () {
        FreashPartyBusSurface();
        // Registration comes after the first refresh, so the saved look is applied before any
        // notification arrives.
        NotificationCenter.DefaultCenter.AddObserver(this, "FreashPartyBusSurface");
        NotificationCenter.DefaultCenter.AddObserver(this, "FreashPartyBusSurface_Temp_Color");
        NotificationCenter.DefaultCenter.AddObserver(this, "FreashPartyBusSurface_Temp_Wheel");
	}

    public void FreashPartyBusSurface()
    {
        if (!canFresh)
        {
            return;
        }
		GameDataEditor.GDECarData car;
		Main.Sington().GetGameDate().TryGetCustom(CarName, out car);
        
        if (car != null)
        {
            Texture tex = (Texture)Resources.Load("CarTex/" + car.nowpaint.resouce);
            // Textures load from Resources under CarTex by the record's resouce name. When body2
            // is set, it gets the addresources texture.
            body.SetTexture("_MainTex",tex);
			Debug.Log ("change color");
			if (body2) {
				Debug.Log(car.nowpaint.addresources+"    iiiii");
				Texture tex2 = (Texture)Resources.Load("CarTex/" + car.nowpaint.addresources);
				body2.SetTexture("_MainTex",tex2);

			}

            tex = (Texture)Resources.Load("CarTex/" + car.nowwheel.resouce);
            wheel.SetTexture("_MainTex", tex);
        }
    }

    public void FreashPartyBusSurface_Temp_Wheel()
    {
        if (!canFresh)
        {
            return;
        }
		GameDataEditor.GDECarData car;
		Main.Sington().GetGameDate().TryGetCustom(CarName, out car);
        if (car != null)
        {
            // Only the wheel texture changes; the paint is left as it is.
            Texture tex = (Texture)Resources.Load("CarTex/" + car.tempwheel.resouce);
            wheel.SetTexture("_MainTex", tex);
        }
    }

    public void FreashPartyBusSurface_Temp_Color()
    {
        if (!canFresh)
        {
            return;
        }
		GameDataEditor.GDECarData car;
		Main.Sington().GetGameDate().TryGetCustom(CarName, out car);
        if (car != null)
        {
            Texture tex = (Texture)Resources.Load("CarTex/" + car.temppaint.resouce);
            body.SetTexture("_MainTex",tex);

			if (body2) {
				Debug.Log(car.nowpaint.addresources+"    iiiii");
				Texture tex2 = (Texture)Resources.Load("CarTex/" + car.temppaint.addresources);
				body2.SetTexture("_MainTex",tex2);
				
			}
        }
    }
}
