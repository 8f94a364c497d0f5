using UnityEngine;


public class flagControler : MonoBehaviour
{
    public Material Mymat;
    public Texture2D[] AllFlag;




    private void OnEnable()
    {
        // Runs on every enable; LogoId must be a valid AllFlag index.
        Mymat.mainTexture = AllFlag[LocalDataCtrl.ins.Profile.LogoId.GetInt()];
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
