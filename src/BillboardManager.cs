using UnityEngine;
using OmniVirt;

public class BillboardManager : MonoBehaviour
{
 public GameObject adPlane;
 public int AdId;
 BillboardAd billboardAd;

 // Start is called before the first frame update
 void Start()
 {
     // AdId is set per instance and loaded onto adPlane once, at start.
     billboardAd = new BillboardAd(AdId);
     billboardAd.LoadAd(adPlane);
 }
}
