// The "Game" scene's prefabs: goods, animals, dogs, birds, the cage, grass and the warehouse box,
// each with blank placeholder sprites.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace FarmStart
{
    public static partial class GameScene
    {
        private static void Prefabs(Mapper mapper)
        {
            // Goods are declared after the building slots they share values with, so their names win.
            string[] goods = new string[23];
            foreach (FieldInfo field in typeof(ItemType).GetFields(BindingFlags.Public | BindingFlags.Static))
                goods[(int)field.GetValue(null)] = field.Name;
            mapper.itemPrefabs = new GameObject[goods.Length];
            for (int type = 0; type < mapper.itemPrefabs.Length; type++)
            {
                GameObject item = Make.Prefab(goods[type]);
                item.tag = "Collectable";
                Make.Box(item, 1, 1);
                item.AddComponent<ShopItemScript>().itemType = (ItemType)type;
                Make.Anim(item, 0.3f, "popup");
                SpriteRenderer sprite = Make.Sprite("Sprite", item.transform);
                Make.Sprite("warehouseImg", item.transform);
                item.AddComponent<SortElement>().sprites = new[] { sprite };
                mapper.itemPrefabs[type] = item;
            }

            string[] animals = Enum.GetNames(typeof(AnimalType));
            mapper.animalPrefabs = new GameObject[animals.Length];
            for (int i = 0; i < animals.Length; i++)
            {
                GameObject animal = Walker(animals[i]);
                AnimalScript2 script = animal.AddComponent<AnimalScript2>();
                script.animalType = (AnimalType)((int)AnimalType.Chicken + i);
                Legs(animal, script);
                mapper.animalPrefabs[i] = animal;
            }

            GameObject dog = Walker("Dog1");
            DogScript dogScript = dog.AddComponent<DogScript>();
            dogScript.dogType = DogType.Dog1;
            Legs(dog, dogScript);
            mapper.dogPrefabs = new[] { dog };

            GameObject bird = Make.Prefab("Bird1");
            bird.tag = "Collectable";
            Make.Box(bird, 1, 1);
            bird.AddComponent<BirdScript>();
            Make.Sprite("Sprite", bird.transform);
            Make.Sprite("warehouseImg", bird.transform);
            mapper.birdPrefabs = new[] { bird };

            GameObject cage = Make.Prefab("Cage");
            Cage cageScript = cage.AddComponent<Cage>();
            cageScript.sorting = cage.AddComponent<SortElement>();
            cageScript.sorting.sprites = new[] { Make.Sprite("Sprite", cage.transform) };
            cageScript.anim = Make.Anim(cage, 0.5f, "build1", "build2", "build3", "build4", "shake", "distruction");
            Make.Clip(cageScript.anim, "distruction").AddEvent(new AnimationEvent { time = 0.5f, functionName = "PushToPool" });
            mapper.cage = cage;
        }

        /// <summary>
        /// An animal's body: the head ahead of the body turns with it, the sprite carries the
        /// animator.
        /// </summary>
        private static GameObject Walker(string name)
        {
            GameObject walker = Make.Prefab(name);
            Transform body = Make.Obj("Body", walker.transform).transform;
            Make.Obj("Head", body, 0, 0.5f);
            Make.Obj("Shadow", walker.transform);
            Make.Sprite("Sprite", walker.transform);
            Make.Sprite("warehouseImg", walker.transform);
            Make.Anim(walker.transform.FindChild("Sprite").gameObject, 1, "walk", "eat");
            return walker;
        }

        private static void Legs(GameObject walker, AnimalScript script)
        {
            Transform body = walker.transform.FindChild("Body");
            Make.Set(script, "myBody", body);
            Make.Set(script, "myHead", body.FindChild("Head"));
            Make.Set(script, "myShadow", walker.transform.FindChild("Shadow"));
            Make.Set(script, "Anim", walker.transform.FindChild("Sprite").GetComponent<Animator>());
            Make.Set(script, "movementSpeed", 2f);
            Make.Set(script, "rotateSpeed", 360f);
            Make.Set(script, "updateTargetRate", 3f);
        }

        private static GameObject GrassPrefab()
        {
            GameObject grass = Make.Prefab("Grass");
            grass.tag = "Grass";
            Make.Box(grass, 1, 1);
            grass.AddComponent<SpriteRenderer>().sprite = Make.Blank("Grass");
            grass.AddComponent<GrassScript>();
            return grass;
        }

        private static GameObject GridElementPrefab()
        {
            GameObject box = Make.Prefab("Box");
            box.AddComponent<RectTransform>();
            WarehouseGridElementScript element = box.AddComponent<WarehouseGridElementScript>();
            element.background = box.AddComponent<Image>();
            element.icon = Make.Image("Icon", box.transform);
            return box;
        }
    }
}
