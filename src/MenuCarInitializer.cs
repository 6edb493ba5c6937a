/*
 * Spawns the selected vehicle prefab at a fixed menu spot, replacing any previous one, and manages
 * a follow camera and a photo camera for it. InitVehicle loads the prefab by name from Resources,
 * initialises it and mutes its audio. StartLevel later moves it to a level start, turns its audio
 * back on, sets the hand brake and attaches the follow camera. MoveCarToMenu returns it to the
 * menu spot and rebuilds it.
 */
using System;
using UnityEngine;

public class MenuCarInitializer : MonoBehaviour
{
    public Transform InitPosition;
    public IVehicle _vehicle;
    public GameObject camera;
    private GameObject fotoCamera;

    public CarControl2D GetCarControl()
    {
        return _vehicle.GetComponent<CarControl2D>();
    }

    public IVehicle InitVehicle( VehicleInfo vehicle )
    {
        // The old vehicle's whole GameObject is destroyed before a new one is spawned, so only one
        // menu vehicle exists at a time.
        if ( null != _vehicle )
        {
            Destroy( _vehicle.gameObject );
        }

        GameObject go = CreateVehicle( vehicle.Name );

        if ( null != go )
        {
            IVehicle v = go.GetComponent< IVehicle >( );
            v.InitVehicle( vehicle );
            // Audio stays off while the car sits in the menu; StartLevel turns it back on.
            v.GetComponent< CarAudio2D >( ).enabled = false;

            _vehicle = v;
        }

        return _vehicle;
    }

    public GameObject CreateVehicle( string name )
    {
        // Prefabs are looked up under the Vehicles folder of Resources, so the name "Jeep" would
        // load "Vehicles/Jeep".
        UnityEngine.Object prefab = Resources.Load( "Vehicles/" + name );

        return Instantiate( prefab, InitPosition.position, InitPosition.rotation ) as GameObject;
    }


    public void CreateCamera( Transform target )
    {
        // The follow camera is created only once and then reused. Later calls just reactivate it
        // and point both its follow target and its size controller at the new car.
        if ( null == camera )
        {
            GameObject ob = Resources.Load( "Camera" ) as GameObject;
            camera = Instantiate( ob, target.transform.position, this.transform.rotation ) as GameObject;

        }
        
        camera.SetActive( true );
        camera.GetComponent<UnityStandardAssets._2D.Camera2DFollow>().target = target;
        camera.gameObject.GetComponent<CamSizeController>().car = target.GetComponent<CarControl2D>();
        
    }

    public void CreateFotoCamera()
    {
        // A photo camera that already exists is moved to the current vehicle and reactivated
        // instead of being created again.
        if ( null != fotoCamera )
        {
            fotoCamera.transform.position = _vehicle.transform.position;
            fotoCamera.SetActive( true );
            return;
        }

        GameObject ob = Resources.Load( "Cameras/FotoCamera" ) as GameObject;

        if ( null != ob )
        {
            fotoCamera = Instantiate( ob, _vehicle.transform.position, this.transform.rotation ) as GameObject;
        }
    }

    public void DeleteCameras()
    {
        if ( null != fotoCamera )
        {
            fotoCamera.SetActive( false );
        }

        
        if (null != camera)
        {
            camera.SetActive( false );
        }
    }

    public void StartLevel( Vector3 startPosition )
    {
        _vehicle.transform.position = startPosition;
        _vehicle.GetComponent< CarAudio2D >( ).enabled = true;
        _vehicle.GetComponent< CarControl2D >( ).handBreak = true;
        CreateCamera(_vehicle.transform);
    }

    public void MoveCarToMenu()
    {
        _vehicle.transform.position = InitPosition.position;
        _vehicle.transform.rotation = Quaternion.Euler( Vector3.zero );

        if ( null != _vehicle )
        {
            // Rebuilding from the player's current vehicle gives the menu a fresh car after a
            // level.
            _vehicle = InitVehicle( GameController.instance.player.currentVehicle.Value );
        }

        DeleteCameras();
    }
}
