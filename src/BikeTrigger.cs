/*
 * Reacts to 2D trigger contacts. Objects tagged Bomb call RBike.obj.Spike when either wheel
 * collider touches them. Other triggers respond to the bike body as either a save point or a star
 * pickup. Save points store the position in a different place for single player, for a multiplayer
 * player, or for an AI opponent.
 */
using UnityEngine;
using UnityEngine.UI;

public class BikeTrigger : MonoBehaviour {

    public enum triggerType { isSavePoint, isStar };
    public triggerType Type;

    // Use this for initialization
    void Start() {

    }

    void OnTriggerEnter2D(Collider2D col) {

        // The tag is checked before Type, so a Bomb-tagged object never acts as a save point or
        // star, even when Type is set.
        if (gameObject.tag == "Bomb") {
            if (col.gameObject.name == "coll_front_wheel"
                || col.gameObject.name == "coll_rear_wheel") {
                RBike.obj.Spike();
                if (SoundManager.obj) {
                    SoundManager.obj.PlaySource2Clip(7, 0.0f);
                }
            }
        } else {

            if (col.gameObject.name == "BikeCollisionBody") {
				
				Debug.Log("bike collision...");

                if (Type == triggerType.isSavePoint) {
                    // Set a save position

                    if (Menupage.IsMultiplayer && col.tag != "Opponent") {

                        RBike.obj.SafePointPos_MultiPlayer = this.transform.position;
                        return;
                    }

                    // The opponent's save point keeps a fixed z value rather than the trigger's
                    // own z.
                    if (Menupage.IsMultiplayer && Menupage.Is_Ai && col.tag == "Opponent")
                        RBikeOpponent.Instance.Safepoint_op = new Vector3(this.transform.position.x, this.transform.position.y,-0.03364044f);

                    if (!Menupage.IsMultiplayer) {
                        

                        GameController.savepoint = this.transform.position;
                        GameEffectsControler.instance.savePointEffect.transform.position = this.transform.position + new Vector3(0, -3, 0);
                    GameEffectsControler.instance.savePointEffect.Play();
                    if (SoundManager.obj && !Menupage.IsMultiplayer){
                            SoundManager.obj.PlaySource2Clip(6, 0.0f);
                        }
                    }
                } else {

                    if (Type == triggerType.isStar) {

                        // Destroys the parent, so the star trigger must sit under the star object.
                        // The counter still increments because Destroy only takes effect at the
                        // end of the frame.
                        Destroy(this.transform.parent.gameObject);

                        GameController.starsCollected++;
                    }
                }
            }
        }
    }
}
