/*
 * Applies a car's saved look from game data, keyed by CarName, to the body and wheel materials and
 * the wheel objects, and sets steering and top speed on an RCCCarControllerV2 if one is attached.
 * Awake applies the saved look first, then subscribes to four notifications named after the
 * refresh methods. The temporary variants each change one part (wheel texture, body colour or body
 * image) without touching the rest. The materials are assets, so each change shows on every
 * renderer that uses them.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using GameDataEditor;

public class PartyBus : MonoBehaviour
{
    public string CarName = "car1";
    public Material body;
    public Material wheel;
    public Material iamge;
    public GameObject[] borads;
    public GameObject[] boradHolders;
    public Transform lan;

	public Rigidbody nowConnetBody;
	Trailer _nowConnetTrailer;
	/// <summary>
	/// Caches the Trailer component of the connected body and looks it up again only when the
	/// body's object changes; the cache is cleared when no body is connected.
	/// </summary>
	public Trailer nowConnetTrailer
	{
		get
		{
			if (nowConnetBody == null)
			{
				_nowConnetTrailer = null;
			}
			else
			{
				if (_nowConnetTrailer == null || _nowConnetTrailer.gameObject != nowConnetBody.gameObject)
				{
					_nowConnetTrailer = nowConnetBody.GetComponent<Trailer>();
				}
			}
			return _nowConnetTrailer;
		}
	}
	
	public bool useTexcture = false;
	public List<Mesh> wheelMeshes;
	public List<Material> wheelMaterial;
	public GameObject[] wheels;


    void Awake()
    {
		FreashPartyBusSurface();
		NotificationCenter.DefaultCenter.AddObserver(this, "FreashPartyBusSurface");
		NotificationCenter.DefaultCenter.AddObserver(this, "FreashPartyBusSurface_Temp_Wheel");
		NotificationCenter.DefaultCenter.AddObserver(this, "FreashPartyBusSurface_Temp_Color");
		NotificationCenter.DefaultCenter.AddObserver(this, "FreashPartyBusSurface_Temp_Image");
	}

    public void FreashPartyBusSurface()
	{
		GDECarData car;
		// If the lookup finds nothing, car stays null and nothing is changed.
		Main.Sington().GetGameDate().TryGetCustom(CarName, out car);
		if (car != null)
		{
			// Without texture mode the paint is a colour tint; with it, the paint resource is
			// loaded as the main texture.
			if (!useTexcture)
			{
				Texture mian = Resources.Load("CarTex/" + car.nowimage.resouce) as Texture;
				body.SetColor("_Color", car.nowpaint.paintcolor);
				body.SetTexture("_Detail", mian);
				// The wheel index comes from the resource name with its first six characters
				// dropped, parsed as a number and made zero-based: a remainder of "3" gives index
				// 2. A non-numeric remainder makes int.Parse throw.
				ChangeWheel(int.Parse(car.nowwheel.resouce.Remove(0, 6)) - 1);
			}
			else
			{
				Texture mian = Resources.Load("CarTex/" + car.nowpaint.resouce) as Texture;
				body.SetTexture("_MainTex", mian);
				mian = Resources.Load("CarTex/" + car.nowimage.resouce) as Texture;
				body.SetTexture("_Detail", mian);
				ChangeWheel(int.Parse(car.nowwheel.resouce.Remove(0, 6)) - 1);
			}
			if (GetComponent<RCCCarControllerV2>() != null)
			{
				// Each stat is base plus level times the per-level step, e.g. handl 20, nowLevel 2
				// and handlAdd 5 give 45.
				GetComponent<RCCCarControllerV2>().steerAngle = car.handl + car.nowLevel * car.handlAdd;
				GetComponent<RCCCarControllerV2>().maxspeed = car.speed + car.nowLevel * car.speedAdd;
			}
		}
	}

	public void FreashPartyBusSurface_Temp_Wheel()
	{
		GDECarData car;
		Main.Sington().GetGameDate().TryGetCustom(CarName, out car);
		if (car != null)
		{
			Texture mian = Resources.Load("CarTex/" + car.tempwheel.resouce) as Texture;
			wheel.SetTexture("_MainTex", mian);
		}
	}

	public void FreashPartyBusSurface_Temp_Color()
	{
		GDECarData car;
		Main.Sington().GetGameDate().TryGetCustom(CarName, out car);
		if (car != null)
		{
			body.SetColor("_Color", car.temppaint.paintcolor);
		}
	}
	public void FreashPartyBusSurface_Temp_Image()
	{
		GDECarData car;
		Main.Sington().GetGameDate().TryGetCustom(CarName, out car);
		if (car != null)
		{
			Texture mian = Resources.Load("CarTex/" + car.tempimage.resouce) as Texture;
			body.SetTexture("_Detail", mian);
		}
	}

	public void ChangeWheel(int index)
	{
		// The same index selects both mesh and material, so the two lists must line up and hold
		// that index.
		for (int i = 0; i < wheels.Length; i++)
		{
			wheels[i].GetComponent<MeshFilter>().mesh = wheelMeshes[index];
			wheels[i].GetComponent<MeshRenderer>().sharedMaterial = wheelMaterial[index];
		}
	}

	[ContextMenu("fandom")]
	public void ChangeWheelRandom()
	{
		// The upper bound is exclusive, so the index runs from 0 to Count minus 1 and must also
		// fit wheelMaterial.
		int index = UnityEngine.Random.Range(0, wheelMeshes.Count);
		for (int i = 0; i < wheels.Length; i++)
		{
			wheels[i].GetComponent<MeshFilter>().mesh = wheelMeshes[index];
			wheels[i].GetComponent<MeshRenderer>().sharedMaterial = wheelMaterial[index];
		}
	}

	[ContextMenu("sort")]
	public void Sort()
	{
		// Sorting both lists by name keeps matching meshes and materials at the same index, which
		// ChangeWheel relies on.
		wheelMeshes.Sort(delegate (Mesh x, Mesh y)
		{
			return x.name.CompareTo(y.name);
		});
		wheelMaterial.Sort(delegate (Material x, Material y)
		{
			return x.name.CompareTo(y.name);
		});
	}
}
