/*
 * Makes a coin bob up and down. When the player touches it, the coin adds to the level's coin
 * count through LevelControl and then deactivates itself.
 */
using UnityEngine;

public class CoinScript : MonoBehaviour {

	public bool isCollected;

	public bool superCoin = false;
	public int superCoinValue = 10;

	float offset;
	Vector3 startPosition;

	void OnTriggerEnter2D( Collider2D collision )
	{
		if (collision.gameObject.name == Constants.PLAYER) {
			MusicManager.getInstance().PlaySingle( MusicManager.getInstance().coin );

			if (superCoin){
				// A super coin calls AddCoin once per unit of value, so the default of 10 adds ten
				// coins.
				for (int i=0; i<superCoinValue; i++){
					LevelControl.GetInstance().AddCoin();
				}
			}
			else{
				LevelControl.GetInstance().AddCoin();
			}

			gameObject.SetActive(false);
		}
	}

	public void Deactivate(){}

	void Start(){
		startPosition = this.transform.position;
		// With int arguments, Random.Range excludes the maximum, so the offset is always -1 or 0.
		offset = UnityEngine.Random.Range (-1, 1);
	}

	void Update(){
		// The bob height is 0.1 units and the sine argument grows 4 per second, so one cycle takes
		// about 1.57 seconds.
		transform.position = startPosition + new Vector3(0, (Mathf.Sin((Time.time + offset) * 4f) * 0.1f), 0f); 
	}
}
