// The start's scene-building helpers: objects, UI pieces, placeholder art and animators, made as
// the engine would load them from a scene file.
using System;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace FarmStart
{
    public static class Make
    {
        /// <summary>
        /// SetParent with worldPositionStays false, then localPosition, so x, y and z are always
        /// relative to the parent. With a null parent the object stays at the scene root.
        /// </summary>
        public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
        {
            GameObject go = new GameObject(name);
            if (parent != null)
                go.transform.SetParent(parent, false);
            go.transform.localPosition = new Vector3(x, y, z);
            return go;
        }

        /// <summary>
        /// Same as Obj, but with no z, and it returns the newly added component.
        /// </summary>
        public static T Obj<T>(string name, Transform parent = null, float x = 0, float y = 0) where T : Component
        {
            return Obj(name, parent, x, y).AddComponent<T>();
        }

        /// <summary>
        /// An asset: never in the scene until it is instantiated.
        /// </summary>
        public static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name);
            go.isPrefab = true;
            return go;
        }

        /// <summary>
        /// Every UI piece starts as a 1x1 rect at the given local position.
        /// </summary>
        public static RectTransform UI(string name, Transform parent, float x = 0, float y = 0)
        {
            GameObject go = Obj(name, parent, x, y);
            RectTransform rect = go.AddComponent<RectTransform>();
            rect.sizeDelta = new Vector2(1, 1);
            return rect;
        }

        /// <summary>
        /// With the default size 4, the sprite covers a whole 4x4 texture with its pivot at the
        /// centre. The name is the only thing that sets one blank apart from another.
        /// </summary>
        public static Sprite Blank(string name, int size = 4)
        {
            Sprite sprite = UnityEngine.Sprite.Create(new Texture2D(size, size), new Rect(0, 0, size, size), new Vector2(0.5f, 0.5f));
            sprite.name = name;
            return sprite;
        }

        /// <summary>
        /// The image's sprite is a blank named like the object itself.
        /// </summary>
        public static Image Image(string name, Transform parent, float x = 0, float y = 0)
        {
            Image image = UI(name, parent, x, y).gameObject.AddComponent<Image>();
            image.sprite = Blank(name);
            return image;
        }

        public static TextMeshProUGUI Text(string name, Transform parent, string text = "")
        {
            TextMeshProUGUI label = UI(name, parent).gameObject.AddComponent<TextMeshProUGUI>();
            label.text = text;
            return label;
        }

        /// <summary>
        /// A null onClick is allowed and simply adds no listener. Callers such as MapScene can add
        /// more listeners to the returned button.
        /// </summary>
        public static Button Button(string name, Transform parent, UnityAction onClick, float x = 0, float y = 0)
        {
            Image image = Image(name, parent, x, y);
            Button button = image.gameObject.AddComponent<Button>();
            button.image = image;
            if (onClick != null)
                button.onClick.AddListener(onClick);
            return button;
        }

        /// <summary>
        /// A world-space button that ClickManager reaches through its collider and OnClick.
        /// </summary>
        public static OnClick Tap(GameObject go, UnityAction onClick, float width = 1, float height = 1)
        {
            // Tags the object "CustomButton" and gives it a collider of width x height, 1x1 by
            // default, so a tap can hit it.
            go.tag = "CustomButton";
            Box(go, width, height);
            OnClick click = go.AddComponent<OnClick>();
            click.onClick.AddListener(onClick);
            return click;
        }

        public static BoxCollider2D Box(GameObject go, float width, float height)
        {
            BoxCollider2D box = go.AddComponent<BoxCollider2D>();
            box.size = new Vector2(width, height);
            return box;
        }

        public static SpriteRenderer Sprite(string name, Transform parent, float x = 0, float y = 0)
        {
            SpriteRenderer renderer = Obj(name, parent, x, y).AddComponent<SpriteRenderer>();
            renderer.sprite = Blank(name);
            return renderer;
        }

        /// <summary>
        /// An animator whose controller has one clip per name, each lasting length seconds.
        /// </summary>
        public static Animator Anim(GameObject go, float length, params string[] clips)
        {
            // Each call builds a new controller, so animators never share clips. Every clip gets
            // the same length, so Anim(go, 0.5f, "show", "hide") makes two 0.5 s clips.
            Animator animator = go.AddComponent<Animator>();
            RuntimeAnimatorController controller = new RuntimeAnimatorController();
            controller.animationClips = Array.ConvertAll(clips, c => new AnimationClip { name = c, length = length });
            animator.runtimeAnimatorController = controller;
            return animator;
        }

        public static AnimationClip Clip(Animator animator, string name)
        {
            // Returns the first clip with that name, or null when none matches. Callers chain
            // AddEvent on it directly.
            return Array.Find(animator.runtimeAnimatorController.animationClips, c => c.name == name);
        }

        public static IntToImage Digits(string name, Transform parent, int places = 4)
        {
            IntToImage digits = UI(name, parent).gameObject.AddComponent<IntToImage>();
            // Fills digit sprites 0 to 9 into the component's existing digits array. The images
            // array is created here with one Image per place.
            for (int i = 0; i < 10; i++)
                digits.digits[i] = Blank("digit" + i);
            digits.images = new Image[places];
            for (int i = 0; i < places; i++)
                digits.images[i] = Image("Digit" + i, digits.transform);
            return digits;
        }

        public static ParticleSystem Particles(string name, Transform parent)
        {
            return Obj(name, parent).AddComponent<ParticleSystem>();
        }

        /// <summary>
        /// Sets a serialized field the component keeps private, as a scene file would.
        /// </summary>
        public static void Set(object target, string field, object value)
        {
            // Climbs from the runtime type through each base type. DeclaredOnly checks one class
            // at a time, and a private field declared on a base class is only found when the loop
            // reaches that class. The first match wins, so a field declared nearer the runtime
            // type is the one set.
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo info = type.GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (info != null)
                {
                    info.SetValue(target, value);
                    return;
                }
            }
            // Reached only when no class in the chain declares the field. The message names the
            // runtime type.
            throw new ArgumentException("no field " + field + " on " + target.GetType().Name);
        }
    }
}
