// Stand-in for the Unity engine, which is not rebuilt here: only the members that the scripts in
// src/ and the start in example/ call. The live scene is a list of GameObjects.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }
    }

    public struct Quaternion
    {
    }

    public class Transform
    {
        public Vector3 position;
        public Quaternion rotation;
    }

    public class GameObject
    {
        /// <summary>
        /// The objects of the active scene, in the order they were made.
        /// </summary>
        public static readonly List<GameObject> Scene = new List<GameObject>();

        public string name;
        public string tag;
        public bool activeSelf = true;
        public Transform transform = new Transform();

        /// <summary>
        /// Makes an object in the active scene, as a scene file or Instantiate would.
        /// </summary>
        public GameObject(string name, string tag = "Untagged")
        {
            this.name = name;
            this.tag = tag;
            Scene.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Scene.Find(o => o.tag == tag);
        }
    }

    public class MonoBehaviour
    {
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)", original.tag);
            copy.activeSelf = original.activeSelf;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static void Destroy(GameObject obj)
        {
            GameObject.Scene.Remove(obj);
        }
    }

    public static class Random
    {
        /// <summary>
        /// The engine's generator. A test may swap it for its own; the program never does.
        /// </summary>
        public static System.Random Generator = new System.Random();

        /// <summary>
        /// The upper bound is exclusive.
        /// </summary>
        public static int Range(int min, int max)
        {
            return Generator.Next(min, max);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        private static int active;

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = active };
        }

        /// <summary>
        /// Makes build index i the active scene. The objects of the old scene go with it.
        /// </summary>
        public static void LoadScene(int i)
        {
            active = i;
            GameObject.Scene.Clear();
        }
    }
}
