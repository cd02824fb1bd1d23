/*
 * On Start, this spawns one collectible from the prefab at each anchor's position, gives each a
 * random type, and keeps its Collectible component in ChallengeObjects.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Code.Components
{
    public class Challenge : MonoBehaviour
    {
        [SerializeField] public GameObject CollectiblePrefab;
        [SerializeField] public GameObject[] Anchors;
        /// <summary>
        /// The list only grows, so calling RandomizeTypes again adds a new set of objects on top of
        /// the old ones.
        /// </summary>
        [SerializeField] public List<Collectible> ChallengeObjects = new List<Collectible>();

        private int _randomType;
		#region Unity Messages
        public void Start()
        {
            RandomizeTypes();
        }
		#endregion

		#region Public Methods		
        public void RandomizeTypes()
        {
            for (int i = 0; i < Anchors.Length; ++i)
            {
                // The integer overload of Random.Range excludes the upper bound, so the value is 0
                // to 5 and is cast straight to CollectibleType.
                _randomType = Random.Range(0, 6);
                GameObject newObject = Instantiate(CollectiblePrefab, Anchors[i].transform.position, Quaternion.identity) as GameObject;
                newObject.GetComponent<Collectible>().collectibleType = (Collectible.CollectibleType)_randomType;
                // The prefab's name replaces the "(Clone)" suffix that Instantiate adds.
                newObject.name = CollectiblePrefab.name;
                ChallengeObjects.Add(newObject.GetComponent<Collectible>());
            }
        }
        #endregion
    }
}
