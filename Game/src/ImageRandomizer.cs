using UnityEngine;

//randomize image | make sure to have already images inside the array
public class ImageRandomizer : MonoBehaviour
{
        
        [SerializeField] private Texture2D[] textures;
        [SerializeField] private UITexture uiTexture;
        // Use this for initialization
        void Start ()
        {
                                               
        }
        
        // Update is called once per frame
        void Update ()
        {
                
        }
        
        /// <summary>
        /// Picks a new texture each time the object is enabled.
        /// </summary>
        void OnEnable ()
        {
                
                //call to random images when objects called
                RandomImages ();
                
        }
        
        private void RandomImages ()
        {
                
                // The upper bound is exclusive. An empty array still yields 0, and indexing then
                // throws.
                int images = Random.Range (0, textures.Length);
                
                uiTexture.mainTexture = textures [images];
                
                
                
        }
}
