using UnityEngine;

public class AddAmazonItems : MonoBehaviour {
	// Use this for initialization
	void Awake () {
		// Ad objects are created only in Amazon builds; the child is parented so it is destroyed
		// with this object.
		if (AndroidUtils.isAmazonBuild) {
			GameObject go = new GameObject("Ads");
			go.transform.parent = this.transform;
			go.AddComponent<AmazonAdsPlayer>();
		}
	}
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
