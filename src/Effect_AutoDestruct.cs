using UnityEngine;

/// <summary>
/// Runs a pooled effect and decides when it ends. An effect with a ParticleSystem ends when no
/// particle remains alive, including in children. Otherwise its sprite or line alpha fades over
/// _lifeTimeMax seconds. When it ends, it is either returned to the EffectManager pool or
/// destroyed, depending on OnlyDeactivate.
/// </summary>
public class Effect_AutoDestruct : MonoBehaviour 
{
    public bool         OnlyDeactivate	= true;
	public float		_lifeTimeMax	= 1.0f;
	public float		_lifeTime;
	public string		_name;

	void OnEnable()
	{
	}

	public void StartEffect(string i_name){
		_name		= i_name;//path name
		gameObject.SetActive(true);
		ParticleSystem ptc	= GetComponent<ParticleSystem>();
		if(ptc != null ){
			ptc.Play();
		}
		foreach(Transform tr in transform)
		{
			if(tr)
			{
				ptc = tr.GetComponent<ParticleSystem>();
				if(ptc != null ){
					ptc.Play();
				}
			}
		}
		// Restarting the timer lets a reused instance fade again from full alpha.
		_lifeTime		= _lifeTimeMax;
	}

	public void Die(){
		ParticleSystem ptc	= GetComponent<ParticleSystem>();
		if(ptc != null )
		{
			ptc.Stop();
		}
	}

    public void EndEffect()
    {
        if (OnlyDeactivate)
        {
            gameObject.SetActive(false);
            // Returns the object to its pool by name; DeleteEffect also deactivates it again.
            EffectManager.Instance().DeleteEffect(this.gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    // Update is called once per frame
	void Update () {
		ParticleSystem ptc	= GetComponent<ParticleSystem>();
		if(ptc != null )
		{
			// IsAlive(true) includes child systems, so Die stopping the root only ends the effect
			// once the remaining particles have died out.
			if(!ptc.IsAlive(true)) EndEffect();
		}
		else
		{
			Color col1		= Color.white;
			Color col2		= Color.white;
			// For example, with _lifeTimeMax 1 and 0.5 seconds left, the line starts at alpha 0.3
			// and ends at 0.5, and the sprite is at 0.5.
			col1.a			= 0.6f*_lifeTime/_lifeTimeMax;
			col2.a			= _lifeTime/_lifeTimeMax;
			LineRenderer lr	= GetComponent<LineRenderer>();
			if(lr != null)
			{
				lr.SetColors(col1 , col2);
			}
			SpriteRenderer sr	= GetComponent<SpriteRenderer>();
			if(sr != null)
			{
				sr.material.color	= col2;
			}
			_lifeTime		-= Time.deltaTime;
			if(_lifeTime <= 0){
				EndEffect();
			}
		}
	}
}
