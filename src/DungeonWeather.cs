/*
 * Places weather particle prefabs under one scene object chosen by dungeon type, then moves that
 * object every frame. SetUp reads DungeonInfo.m_dungeonType, instantiates the matching effects as
 * children, sends CRATEMISTCAM to the given camera for most types, and picks one of two placement
 * modes; types it doesn't list deactivate the object. Update either follows the camera position
 * object or scatters the object near the player.
 */
using UnityEngine;
using static SysDef;

public class DungeonWeather : MonoBehaviour
{
    /// <summary>
    /// Set by Awake to the last awakened instance; SetUp and the Set methods all act through it, so
    /// Awake must have run first.
    /// </summary>
    static DungeonWeather V = null;

    public GameObject m_cameraPosObj = null;

    public GameObject m_player = null;
    public float m_fieldWidth = 100.0f;

    bool m_random = false;

    void Awake()
    {
        V = this;
    }

    void Update()
    {
        if (this.m_random)
        {
            // Random mode: x sits fieldWidth behind the player, and z is drawn again every frame
            // from a range weighted toward negative offsets. Example with fieldWidth 100: x is
            // player.x - 100, and z is player.z plus a value between -100 and 50.
            float z = this.m_fieldWidth / 2.0f;
            float posx, posz;
            posx = this.m_player.transform.position.x - this.m_fieldWidth;
            posz = this.m_player.transform.position.z + Random.Range(-z * 2.0f, z);

            this.transform.position = new Vector3(posx, 0, posz);
        }
        else
        {
            this.transform.position = this.m_cameraPosObj.transform.position;
        }
    }

    static public void SetUp( Camera cam)
    {
        switch (DungeonInfo.m_dungeonType)
        {
            case DungeonType.RM_Bld1: SetMist(); cam.SendMessage("CRATEMISTCAM"); V.m_random = false; break;
            case DungeonType.RM_Dst2: SetDstDust(); cam.SendMessage("CRATEMISTCAM"); V.m_random = true; break;
            case DungeonType.RM_Gra1: SetLevs(); cam.SendMessage("CRATEMISTCAM"); V.m_random = true; break;
            // Rain is the only effect set up without sending CRATEMISTCAM to the camera.
            case DungeonType.RM_Jgl2: SetRain(); V.m_random = false; break;
            case DungeonType.RM_Jnk1: SetJunkDust(); cam.SendMessage("CRATEMISTCAM"); V.m_random = true; break;
            // Shares the Jnk1 dust and junk effects.
            case DungeonType.RM_Mtn1: SetJunkDust(); cam.SendMessage("CRATEMISTCAM"); V.m_random = true; break;
            case DungeonType.RM_Wld1: SetWldDust(); cam.SendMessage("CRATEMISTCAM"); V.m_random = true; break;
            default: V.gameObject.SetActive(false); break;
        }
    }
    static void SetWldDust()
    {
        GameObject obj = (GameObject)GameObject.Instantiate(Resources.Load("Weather/[Wld1]Particle/[Wld1]Particle_dust"));
        obj.transform.parent = V.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.layer = LayerMask.NameToLayer("FOG");
    }
    static void SetJunkDust()
    {
        GameObject obj = (GameObject)GameObject.Instantiate(Resources.Load("Weather/[Jnk1]Particle/[Jnk1]Particle_dust"));
        GameObject obj2 = (GameObject)GameObject.Instantiate(Resources.Load("Weather/[Jnk1]Particle/[Jnk1]Particle_junk"));
        obj.transform.parent = V.transform;
        obj2.transform.parent = V.transform;
        obj.layer = LayerMask.NameToLayer("FOG");
        obj2.layer = LayerMask.NameToLayer("FOG");
        obj.transform.localPosition = Vector3.zero;
        obj2.transform.localPosition = Vector3.zero;
    }
    static void SetLevs()
    {
        GameObject obj = (GameObject)GameObject.Instantiate(Resources.Load("Weather/[Gra1]Particle/[Gra1]Particle_levs"));
        obj.transform.parent = V.transform;
        obj.layer = LayerMask.NameToLayer("FOG");
        obj.transform.localPosition = Vector3.zero;
    }

    static void SetDstDust()
    {
        GameObject obj = (GameObject)GameObject.Instantiate(Resources.Load("Weather/[Dst1]Particle/[Dst1]Particle_dust"));
        obj.transform.parent = V.transform;
        obj.layer = LayerMask.NameToLayer("FOG");
        obj.transform.localPosition = Vector3.zero;
        
    }
    /// <summary>
    /// Mist and rain skip the localPosition reset, so they keep the world position they were
    /// instantiated at, because assigning parent preserves it.
    /// </summary>
    static void SetMist()
    {
        GameObject ins = (GameObject)GameObject.Instantiate(Resources.Load("Weather/[Bld1]Particle/[Bld1]Particle_mist"));
        ins.transform.parent = V.transform;
        ins.layer = LayerMask.NameToLayer("FOG");
    }
    /// <summary>
    /// Unlike the other effects, the rain objects are not moved to the FOG layer.
    /// </summary>
    static void SetRain()
    {
        GameObject ins = (GameObject)GameObject.Instantiate(Resources.Load("Weather/[Jgl1]Particle/[Jgl1]Particle_rain1"));
        GameObject ins2 = (GameObject)GameObject.Instantiate(Resources.Load("Weather/[Jgl1]Particle/[Jgl1]Particle_rain2"));

        ins.transform.parent = V.transform;
        ins2.transform.parent = V.transform;
    }
}
