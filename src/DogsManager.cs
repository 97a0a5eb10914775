/*
 * Spawns dogs from the pool under this transform and removes them, keeping the counts in
 * AnimalsManager in step. Dogs are stored in that manager's dictionary, so dogs and other animals
 * share one tally.
 */
using UnityEngine;

public class DogsManager : MonoBehaviour {

    public Mapper mapper;
    public Transform topLeft;
    public Transform bottomRight;

    

    public void initdog(DogType dogType, bool withSmoke = true, bool withSound = true)
    {
        DogObject newDogObject = new DogObject(dogType);
        // DogObject goes in as an AnimalObject, so each dog adds to the shared animal counts.
        mapper.animalsManager.AddAnimal(newDogObject);
        GameObject prefab = mapper.GetPrefabByDogType(dogType);
        // Unlike animal spawns, the random position keeps its own z.
        Vector3 pos = mapper.animalArea.RandomizePosition();
        GameObject animal = ObjectPool.Instance.PopFromPool(prefab, false, true, transform);
        animal.transform.SetParent(transform);
        animal.transform.localScale = prefab.transform.localScale;
        animal.transform.localPosition = pos;
        animal.GetComponent<DogScript>().Go(topLeft, bottomRight);
        mapper.missionManager.ActionDone(MissionAction.Have, (int)dogType , 1);
        if (withSmoke)
            GenPart.Generate(animal.transform.position, ParticleType.SMOKEBULK);
        if (withSound)
        {

        }
    }

    

    public void RemoveDogsGameObjects(AnimalObject item, int number)
    {
        int count = 0;
        int i = 0;
        // Every child is read as a DogScript; on a match i stays put so the same slot is checked
        // again, and the loop ends after number removals or past the last child.
        while (i < transform.childCount && count < number)
        {
            if (item.type == (int)transform.GetChild(i).GetComponent<DogScript>().dogType)
            {
                // Die runs before the object returns to the pool, and each removal lowers the
                // count by one.
                transform.GetChild(i).GetComponent<DogScript>().Die();
                ObjectPool.Instance.PushToPool(transform.GetChild(i).gameObject, true, mapper.pool);
                mapper.animalsManager.RemoveAnimal(item);
                count++;
            }
            else
                i++;
        }
    }

    public void initAnimals(DogType dogType, int quantity)
    {
        for (int i = 0; i < quantity; i++)
        {
            initdog(dogType, false, false);
        }

    }


}
