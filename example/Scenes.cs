/*
 * Builds each named scene the way a built game would arrive: a camera object, then one object per
 * script, with the public fields a designer would set in the inspector filled in by reflection.
 * Engine.Load calls Build through Engine.BuildScene and holds back Awake until Build returns, so
 * every field filled here is already set when the scripts wake.
 */
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The scenes, as Unity would load them from the built game: each script on an object of its own,
/// its inspector fields set, and a camera fitted by camAspect. The art is blank placeholders.
/// </summary>
public static class Scenes
{
    public static void Build(string name)
    {
        // The camera object is made first in every scene, so Camera.main, which returns the first
        // enabled camera among the live objects, finds this one.
        Add<camAspect>("Main Camera").gameObject.AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        switch (name)
        {
            case "Menu":
                Add<InitRecord>();
                Add<BackgSound>();
                Add<SaveManager>();
                Add<menu>();
                break;
            case "Settings":
                Add<BackgSound>();
                Add<settingcontroller>();
                break;
            case "HowToPlay":
                Add<BackgSound>();
                Add<howto>();
                break;
            case "StageLevels":
                Add<BackgSound>();
                Add<StageLevels>();
                break;
            case "Stage56":
            case "Stage66":
            case "Stage76":
                Add<BackgSound>();
                // These arrays are set before Add's fill loop. Each of the three GameObject arrays
                // therefore gets fifteen blank prefabs, named AnimObjArr0 to AnimObjArr14 and so
                // on. The int, bool and float arrays keep their zeros.
                Add<LevelsMenu>(grid =>
                {
                    grid.objs = 13;
                    grid.AnimObjArr = new GameObject[15];
                    grid.NumbersObj = new GameObject[15];
                    grid.ClickAnimation = new int[15];
                    grid.reverse = new bool[15];
                    grid.ClickAn = new float[15];
                    grid.Numbers = new GameObject[15];
                });
                break;
            case "SampleScene":
                Add<backgSoundd>();
                Add<createRecs>(board => board.speed = 60);
                break;
            case "TouchTest":
                Add<detecttouch>();
                break;
            default:
                // An unknown name throws after the camera object already exists.
                throw new ArgumentException("no scene named " + name);
        }
    }

    /// <summary>
    /// Puts the script on a new object, sets its own values, then fills what the inspector would:
    /// prefabs, sprites, clips and the object's AudioSource; an array left unset is empty.
    /// </summary>
    static T Add<T>(string objectName = null, Action<T> set = null) where T : MonoBehaviour, new()
    {
        T script = new GameObject(objectName ?? typeof(T).Name).AddComponent<T>();
        set?.Invoke(script);
        // Only public instance fields are filled. A GameObject[] left null fails the pattern test
        // and becomes an empty array. Sprites and clips are replaced even when already set, while
        // an AudioSource field reuses one already on the object.
        foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            object value = field.GetValue(script);
            if (field.FieldType == typeof(GameObject) && value == null)
                field.SetValue(script, Blank(field.Name));
            else if (value is GameObject[] prefabs)
                for (int i = 0; i < prefabs.Length; i++)
                    prefabs[i] ??= Blank(field.Name + i);
            else if (field.FieldType == typeof(Sprite))
                field.SetValue(script, new Sprite(field.Name, 200, 200));
            else if (field.FieldType == typeof(AudioClip))
                field.SetValue(script, new AudioClip(field.Name));
            else if (field.FieldType == typeof(AudioSource))
                field.SetValue(script, script.GetComponent<AudioSource>() ?? script.gameObject.AddComponent<AudioSource>());
            else if (field.FieldType.IsSZArray && value == null)
                field.SetValue(script, Array.CreateInstance(field.FieldType.GetElementType(), 0));
        }
        return script;
    }

    static T Add<T>(Action<T> set) where T : MonoBehaviour, new() => Add(null, set);

    static GameObject Blank(string name)
    {
        // The 200 by 200 pixel sprite gives Physics2D a box of 2 by 2 world units at scale 1,
        // which taps can hit when the object also has a collider.
        GameObject prefab = Engine.Prefab(name);
        prefab.AddComponent<SpriteRenderer>().sprite = new Sprite(name, 200, 200);
        return prefab;
    }
}
