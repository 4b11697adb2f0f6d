/*
 * Shows a floating label above a battle unit, either a damage-state texture or a skill-name
 * texture, then fades it out and destroys itself. Each Set overload builds a child quad from a
 * prefab, places the object above the unit, and calls SetEffect, which starts the fade that Update
 * runs each frame.
 */
using UnityEngine;

public class DamageState : MonoBehaviour {
	private GameObject[] nums;
	private float damageA;
	private bool isInited;

	public void Set(DamageStateType type,IDTransform idtf){
		
		Texture tex =  Resources.Load("battle/Textures/damageState/"+type) as Texture;
		if(tex == null){
			Destroy(gameObject);
		}
		isInited = false;
		nums = new GameObject[1];
		GameObject battlePrefab =(GameObject) Resources.Load("battle/Prefab/DamageState");	
		nums[0] = Instantiate(battlePrefab) as GameObject;
		nums[0].renderer.material = new Material(Shader.Find("Custom/Unlit/Transparent Turn Color"));
		nums[0].transform.parent = transform;
		nums[0].layer = this.gameObject.layer;
		nums[0].transform.localEulerAngles = Vector3.zero;
		nums[0].transform.localPosition = new Vector3(0,0,5);
		nums[0].renderer.material.mainTexture = tex;
		
		// The label sits 30 units above the unit, plus 40 for crystal bosses or 20 for ordinary
		// bosses; a boss at y=100 puts it at y=150.
		Vector3 newPos = new Vector3(idtf.tf.localPosition.x,idtf.tf.localPosition.y + 30,idtf.tf.localPosition.z);
		if(idtf.id.IsBoss && idtf.id.BossType == (int)BossType.Crystal){
			newPos.y += 40f;
		}
		else if(idtf.id.IsBoss && idtf.id.BossType == (int)BossType.Boss){
			newPos.y += 20f;
		}		
		transform.localPosition = newPos;
		SetEffect();
	}
	
	public void Set(SkillTable skid,IDTransform idtf){
		Debug.Log("set skill ----------------------------------------");
		// Returns before building the quad or starting the fade.
		if (skid == SkillTable.None) {
			return;
		}
		isInited = false;
		nums = new GameObject[1];
		GameObject battlePrefab =(GameObject) Resources.Load("battle/Prefab/DamageState");	
		nums[0] = Instantiate(battlePrefab) as GameObject;
		nums[0].renderer.material = new Material(Shader.Find("Custom/Unlit/Transparent Turn Color"));
		nums[0].transform.parent = transform;
		nums[0].layer = this.gameObject.layer;
		nums[0].transform.localEulerAngles = Vector3.zero;
		nums[0].transform.localPosition = new Vector3(0,0,5);
		// Skill textures are looked up by the enum's integer value, damage-state textures by its
		// name.
		nums[0].renderer.material.mainTexture = Resources.Load("battle/Textures/skillName/"+(int)skid) as Texture;

		Vector3 newPos = new Vector3(idtf.tf.localPosition.x,idtf.tf.localPosition.y + 30,idtf.tf.localPosition.z);
		if(idtf.id.IsBoss && idtf.id.BossType == (int)BossType.Crystal){
			newPos.y += 40f;
		}
		else if(idtf.id.IsBoss && idtf.id.BossType == (int)BossType.Boss){
			newPos.y += 20f;
		}
		transform.localPosition = newPos;
		SetEffect();
	}
	
	void SetEffect(){
		damageA = 1f;
		// The fade starts only after nums is filled, so Update never reads an empty array.
		isInited = true;
	}
	
	void Update() {
		if(isInited){
			if(damageA > 0){
				// Alpha drops 0.8 per second, so a full fade takes 1.25 seconds at any frame rate.
				float damagelast = 0.8f;
				damagelast *= Time.deltaTime;
				damageA -= damagelast;
				Color col;
				for(int i = 0; i< nums.Length; i++){
					if(nums[i] != null){
						if(i == 0){
							if(nums[0] != null)
							{
							col=nums[i].renderer.material.color;
							nums[i].renderer.material.color=new Vector4(col.r, col.g, col.b, damageA);
							}
						}else{
							col=nums[i].renderer.material.color;
							nums[i].renderer.material.color=new Vector4(col.r, col.g, col.b, damageA);
						}
						
					}
				}
			}else{
				// Destroying this object also removes the child quad.
				Destroy(gameObject);
			}
		}
	}
	
	void Test(){		
	}
}
