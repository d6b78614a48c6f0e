using UnityEngine;

public class NBMonster : MonoBehaviour {
	
	protected NBHero hero;
	protected NBBaby baby;
	
	// awake -------------------------------------------------------------
	protected virtual void Awake() {
		hero = NBLevel.Instance.hero;
		baby = hero.baby;
	}
	
	// moods -------------------------------------------------------------
	protected void OnAngry() {
		renderer.material.color = Color.red;
	}
	
	protected void OnNormal() {
		renderer.material.color = Color.white;
	}
	
	// on destroy -------------------------------------------------------------
	void OnDestroy() {
		// a killed monster is no longer reset with the round
		SceneDataManager.instance.OnMonsterKilled(gameObject);
	}
}
