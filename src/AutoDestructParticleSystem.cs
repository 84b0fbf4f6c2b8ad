/*
 * Removes this object once its particle system has stopped being alive.
 */
using UnityEngine;

public class AutoDestructParticleSystem : MonoBehaviour {

	void LateUpdate(){
		
		if (particleSystem.IsAlive() == false){
			
			Object.Destroy(gameObject);
		}
  } 

}
