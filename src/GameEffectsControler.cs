using UnityEngine;

/// <summary>
/// The race's effects: the save point's, and the ones copied at the finish.
/// </summary>
public class GameEffectsControler : MonoBehaviour {

    public static GameEffectsControler instance;
    public ParticleSystem savePointEffect;
    public GameObject[] particleSystems;
    public GameObject[] EndParticleEffects;

    void Awake() {
        instance = this;
    }
}
