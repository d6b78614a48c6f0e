using UnityEngine;

public class NBHero : MonoBehaviour {
	
	public NBBaby baby;
	public float curVolume;
	public bool isTantrumming;
	
	// on trigger enter -------------------------------------------------------------
	void OnTriggerEnter(Collider collider) {
		if(collider.name == "star" || collider.name == "star(Clone)") {
			// pick the star up
			ObjectPoolManager.DestroyPooled(collider.gameObject);
			SceneDataManager.instance.OnStarPickedup(collider.gameObject);
		} else if(collider.GetComponent<NBMonster>()) {
			// caught by a monster
			NBLevel.Instance.OnLose();
		}
	}
}
