/*
 * Keeps a count of owned animals per AnimalObject and spawns, finds and kills the animal objects
 * parented under this transform. Spawning uses the shared ObjectPool and the Mapper on the main
 * camera, which also supplies the spawn area, mission tracking and action logging. The dictionary
 * and the scene children are updated separately, so removal has to touch both, as
 * RemoveAnimalsGameObjects does.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AnimalsManager : MonoBehaviour {
    private Mapper mapper;
    public Transform topLeft;
    public Transform bottomRight;
    /// <summary>
    /// Owned count per key; whether two AnimalObject instances share an entry depends on that
    /// type's equality.
    /// </summary>
    public Dictionary<AnimalObject, int> animals = new Dictionary<AnimalObject, int>();

    void Awake()
    {
        mapper = Camera.main.GetComponent<Mapper>();
    }

    void Start()
    {
        ObjectPool.Instance.AddToPool(mapper.GetPrefabByAnimalType(AnimalType.Chicken), 0, mapper.pool);
    }

    public void RecalculateClosestGrass(GrassScript newGrass)
    {
        foreach(Transform child in transform)
        {
            if(child.GetComponent<AnimalScript2>() != null)
            {
                child.GetComponent<AnimalScript2>().CalculateClosestGrass(newGrass);
            }
        }
    }

    /// <summary>
    /// The count is recorded first, then a pooled instance is placed at a random point of the
    /// animal area, started between topLeft and bottomRight, and reported to missions as one more
    /// of this type.
    /// </summary>
    public void initAnimal(AnimalType animalType, bool withSmoke = true, bool withSound = true)
    {
        AnimalObject newAnimalObject = new AnimalObject(animalType);
        AddAnimal(newAnimalObject);

        GameObject prefab = mapper.GetPrefabByAnimalType(animalType);
        Vector3 pos = mapper.animalArea.RandomizePosition();
        pos.z = -1;

        GameObject animal = ObjectPool.Instance.PopFromPool(prefab, false, true, transform);
        animal.transform.SetParent(transform);
        animal.transform.localScale = prefab.transform.localScale;
        animal.transform.localPosition = pos;
        animal.GetComponent<AnimalScript2>().Go(topLeft, bottomRight);
        mapper.missionManager.ActionDone(MissionAction.Have, (int)animalType , 1);
        if (withSmoke)
            GenPart.Generate(animal.transform.position, ParticleType.SMOKEBULK);

        // Runs for bulk spawns too, so every new chicken can lead to the tutorial hint.
        StartCoroutine(AuToTuto(animalType, animal));
    }

    public void initAnimals(AnimalType animalType, int quantity)
    {
        for(int i = 0; i < quantity; i++)
        {
            initAnimal(animalType, false, false);
        }
    }

    public void AddAnimal(AnimalObject item)
    {
        AddAnimals(item, 1);
    }

    public void AddAnimals(AnimalObject item, int number)
    {
        // For 3 chickens the logged text is "buy*(3xChicken)" when the int type maps to a named
        // AnimalType member.
        mapper.gameManager.TrackActions("buy*(" + number + "x" + (AnimalType)item.type + ")");
        if (animals.ContainsKey(item)) {
            animals[item]+=number;
        }
        else {
            animals.Add(item, number);
        }
    }

    public void RemoveAnimal(AnimalObject item)
    {
        RemoveAnimals(item, 1);
    }

    /// <summary>
    /// Count 5 minus 2 leaves 3; count 2 minus 2 or minus 5 drops the key, so counts never go
    /// negative. A missing key changes nothing.
    /// </summary>
    public void RemoveAnimals(AnimalObject item, int number)
    {
        if (animals.ContainsKey(item))
        {
            if (animals[item] > number)
            {
                animals[item] -= number;
            }
            else
            {
                animals.Remove(item);
            }
        }

        // Runs even when the key was absent.
        if (AddAnimalsPanel.isSpecialLevel && !IsThereAnimalsAlive())
        {
            mapper.panelAddAnimalsScript.EnableButtons();
        }
    }

    public void RemoveAnimalsGameObjects(AnimalObject item, int number)
    {
        int count = 0;
        int i = 0;
        // After a match i is not advanced, so the same slot is checked again; the loop ends after
        // number pushes or once i passes childCount.
        while(i < transform.childCount && count < number)
        {
            if (transform.GetChild(i).GetComponent<AnimalScript2>() != null)
            {
                if (item.type == (int)transform.GetChild(i).GetComponent<AnimalScript2>().animalType)
                {
                    ObjectPool.Instance.PushToPool(transform.GetChild(i).gameObject, true, mapper.pool);
                    RemoveAnimal(item);
                    count++;
                }
                else
                    i++;
            }
            else
                i++;
        }
    }

    public Dictionary<AnimalObject, int> Getanimals()
    {
        return animals;
    }

    public void KillAllAnimals()
    {
        foreach(Transform child in transform)
        {
            if(child.GetComponent<AnimalScript2>() != null)
            {
                child.GetComponent<AnimalScript2>().Kill();
            }
        }
    }

    public void KillAllAnimalsOfType(AnimalType animalType)
    {
        foreach (Transform child in transform)
        {
            if (child.GetComponent<AnimalScript2>() != null && child.GetComponent<AnimalScript2>().animalType == animalType)
            {
                child.GetComponent<AnimalScript2>().Kill();
            }
        }
    }

    /// <summary>
    /// Returns true at the first entry whose count is zero or more; an empty dictionary gives
    /// false.
    /// </summary>
    private bool IsThereAnimalsAlive()
    {
        foreach(KeyValuePair<AnimalObject, int> animal in animals)
        {
            if(animal.Value >= 0)
            {
                return true;
            }
        }
        return false;
    }

    IEnumerator AuToTuto(AnimalType animalType, GameObject animal)
    {
        // Waits one frame, then only for a chicken on tutorial level 1 lets about 8 seconds of
        // frame time pass.
        yield return null;
        if (Tutorial.Instance.TutoLevel == 1 && animalType == AnimalType.Chicken)
        {
            float elapsedtime = 0f;
            while (elapsedtime < 8f)
            {
                yield return null;
                elapsedtime += Time.deltaTime;
            }
            // ShowHint is retried every 2 seconds, with the animal's current position, until it
            // returns true.
            while (!Tutorial.Instance.ShowHint(ActionType.CHICKEN, animal.transform.position, animal.transform))
            {
                yield return new WaitForSeconds(2f);
            }
        }
    }
}
