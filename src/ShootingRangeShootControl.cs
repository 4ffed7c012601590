/*
 * ShootControl for the shooting range. Start also finds the "shakeSign" animation, and an empty
 * magazine plays that sign with the shout instead of spawning a "reload" sprite. Its Update
 * repeats the base click flow, including the pauseshoot skip, but requires orthoCamera.enabled
 * instead of UiChanger.isEnabled and leaves no bullet hole on other hits.
 */
using UnityEngine;

public class ShootingRangeShootControl : ShootControl
{
    private Animation anim;
    
    public new virtual void Start ()
    {
        // Runs first so the audio sources, gameVariables and gun barrel exist before the sign
        // lookup; the scene needs an object named "shakeSign" with an Animation.
        base.Start();
        anim = GameObject.Find("shakeSign").GetComponent<Animation>();
    }
    
    public override void shoutReload()
    {
        //play shake sign
        anim.Play();
        reloadShout.Play();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
            reload();

        shakeDetection();

        RaycastHit hit = new RaycastHit();

        // Consumes the shared static flag just as the base class does, skipping the click in the
        // frame after a pause toggle.
        if (ShootControl.pauseshoot)
        {
            ShootControl.pauseshoot = !ShootControl.pauseshoot;
            return;
        }

        //if we clicked mouse left button
        if (Input.GetMouseButtonDown(0) && orthoCamera.enabled && gameVariables.health > 0)
        {
            if (gameVariables.bullets > 0)
            {
                Ray ray = gameVariables.cameraObject.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit))
                {
                    Debug.Log("click " + hit.transform.name);

                    if (isPaused)
                        return;

                    if (hit.transform.name != "pause")
                    {
						shoot.Play();
                        gameVariables.bullets--; //take away bullet
                        updateBullets();
                    }
					
					// Getting shot for enemies (ninjas, e.t.c)
					if (hit.transform.tag == "Enemy" || hit.transform.tag == "Stuff" || hit.transform.tag == "Projectile" || hit.transform.tag == "Survivor")
					{
						Debug.Log("shot");
						hit.transform.gameObject.SendMessage("getShot");
					}
                }
            }
            else
            {
                shoutReload();
            }
        }
    }
}
