using System;
using System.Globalization;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    /// <summary>The typed commands: frames, show, click, drag, type, key, button, mouse and quit.</summary>
    public sealed class Commands
    {
        const string Help = "commands: frames N | show | click [right] PATH | drag PATH PATH | type PATH TEXT | key NAME | button NAME | mouse X Y | quit";
        readonly TextWriter _out;

        public Commands(TextWriter output) { _out = output; }

        public void Run(string line)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) return;
            int space = line.IndexOf(' ');
            string verb = space < 0 ? line : line.Substring(0, space);
            string rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
            try
            {
                Dispatch(verb, rest);
            }
            catch (Exception e)
            {
                // As Unity's event system does, an exception in what the input reached is logged and the game goes on.
                Debug.LogException(e);
            }
        }

        void Dispatch(string verb, string rest)
        {
            switch (verb)
            {
                case "frames":
                    if (int.TryParse(rest, out int count) && count >= 0) Engine.Frames(count);
                    else _out.WriteLine("frames needs a count, e.g. frames 60");
                    break;
                case "show": Show(); break;
                case "click":
                    bool right = rest.StartsWith("right ");
                    WithObject(right ? rest.Substring(6) : rest, go =>
                    {
                        if (OnBoard(go)) BoardClick(go, right ? "Mouse Secondary" : "Mouse Primary");
                        else Click(go, right ? PointerEventData.InputButton.Right : PointerEventData.InputButton.Left);
                    });
                    break;
                case "drag": Drag(rest); break;
                case "type": Type(rest); break;
                case "key":
                    if (Enum.TryParse(rest, true, out KeyCode key))
                    {
                        Input.PressKey(key);
                        Engine.Step();
                    }
                    else _out.WriteLine("no key named " + rest);
                    break;
                case "button":
                    if (rest.Length > 0)
                    {
                        Rewired.ReInput.Press(rest);
                        Engine.Step();
                    }
                    else _out.WriteLine("button needs an action name, e.g. button Escape");
                    break;
                case "mouse": Mouse(rest); break;
                case "quit": Application.Quit(); break;
                default: _out.WriteLine(Help); break;
            }
        }

        /// <summary>
        /// Prints the loaded scenes, then the active objects that hold text, images, buttons, sliders or sounds, with
        /// their paths and values. Where objects share a path, each gets #N, which click and drag take too.
        /// </summary>
        void Show()
        {
            var active = SceneManager.GetActiveScene();
            var scenes = Enumerable.Range(0, SceneManager.sceneCount).Select(SceneManager.GetSceneAt).Select(scene => scene == active ? scene.name + " (active)" : scene.name);
            _out.WriteLine("scenes: " + string.Join(", ", scenes) + "; frame " + Time.frameCount);
            var objects = UnityEngine.Object.FindObjectsOfType<GameObject>();
            foreach (var go in objects)
            {
                string value = Describe(go);
                if (value != null) _out.WriteLine(Name(go, objects) + " " + value);
            }
        }

        /// <summary>The object's path, with #N where other active objects share it.</summary>
        static string Name(GameObject go, GameObject[] objects)
        {
            string path = PathOf(go);
            var same = objects.Where(other => PathOf(other) == path).ToList();
            return same.Count == 1 ? path : path + "#" + (same.IndexOf(go) + 1);
        }

        /// <summary>The active object at PATH, or at PATH#N the Nth of those that share it.</summary>
        static GameObject Resolve(string name)
        {
            int hash = name.LastIndexOf('#');
            int index = 1;
            if (hash > 0 && int.TryParse(name.Substring(hash + 1), out index)) name = name.Substring(0, hash);
            else index = 1;
            return UnityEngine.Object.FindObjectsOfType<GameObject>().Where(go => PathOf(go) == name).Skip(index - 1).FirstOrDefault();
        }

        static string Describe(GameObject go)
        {
            if (go.GetComponent<SolroRel.Units.ICombatObject>() is SolroRel.Units.ICombatObject unit && unit.IsValidTarget)
                return string.Format("[unit, {0}, health {1}, on {2}{3}]", unit.Allegiance, Health(unit), unit.GridPoint, unit.Active ? ", active" : string.Empty);
            if (go.GetComponent<SolroRel.DiceSystem.ActionDiceScript>() is SolroRel.DiceSystem.ActionDiceScript die && die != null)
                return "[die, " + die.DiceFace + (die.IsActive ? "]" : ", not active]");
            if (go.GetComponent<SolroRel.ISquareScript>() is SolroRel.ISquareScript square)
                return square.IsOccupied ? "[square, " + square.OccupyingObject.Name + "]" : null;
            if (go.GetComponents<AudioSource>().Select(Sound).Where(sound => sound != null).ToList() is var sounds && sounds.Count > 0)
                return string.Join(" ", sounds);
            if (go.GetComponentsInParent<CanvasGroup>().Any(group => group.enabled && group.alpha <= 0f)) return null;
            if (go.GetComponent<SolroRel.UI.UnitUI.UICardScript>() is SolroRel.UI.UnitUI.UICardScript card && card != null)
                return "[card, " + card.CombatObject.Name + "]";
            if (go.GetComponent<Slider>() is Slider slider)
            {
                var area = ((RectTransform)slider.transform).position;
                return string.Format(CultureInfo.InvariantCulture, "[slider {0}..{1} = {2}, x {3}..{4}, y {5}]", slider.minValue, slider.maxValue, slider.value, area.x, area.x + 100, area.y);
            }
            if (go.GetComponent<Toggle>() is Toggle toggle)
            {
                var label = go.GetComponentInChildren<TMP_Text>();
                return (toggle.isOn ? "[toggle, on]" : "[toggle, off]") + (label == null ? string.Empty : " \"" + label.text + "\"");
            }
            if (go.GetComponent<Button>() is Button button)
            {
                var label = go.GetComponentInChildren<TMP_Text>();
                return (button.interactable ? "[button]" : "[button, not interactable]") + (label == null ? string.Empty : " \"" + label.text + "\"");
            }
            if (go.GetComponent<TMP_Text>() is TMP_Text text && go.GetComponentInParent<Button>() == null)
                return "\"" + text.text + "\"";
            if (go.GetComponent<Image>() is Image image && image.sprite != null && image.enabled)
                return string.Format(CultureInfo.InvariantCulture, "[image {0}, alpha {1:0.00}]", image.sprite.name, image.color.a);
            return null;
        }

        /// <summary>An audio source that plays a clip, or has played a one-shot, with its volume.</summary>
        static string Sound(AudioSource source)
        {
            string playing = source.isPlaying ? string.Format(CultureInfo.InvariantCulture, "[audio {0}, volume {1:0.00}{2}]", source.clip.name, source.volume, source.loop ? ", looped" : string.Empty) : null;
            string oneShot = source.lastOneShot != null ? string.Format(CultureInfo.InvariantCulture, "[audio one-shot {0}, volume {1:0.00}]", source.lastOneShot.name, source.lastOneShotVolume) : null;
            return playing == null || oneShot == null ? playing ?? oneShot : playing + " " + oneShot;
        }

        static string Health(SolroRel.Units.ICombatObject unit)
        {
            if (unit is SolroRel.Units.IUnitScript hero) return hero.CurrentHealth + "/" + hero.MaxHealth;
            var spawnPoint = (SolroRel.Units.ISpawnPoint)unit;
            return spawnPoint.CurrentHealth + "/" + spawnPoint.MaxHealth;
        }

        static string PathOf(GameObject go)
        {
            return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
        }

        void WithObject(string path, Action<GameObject> action)
        {
            var go = Resolve(path);
            if (go == null) _out.WriteLine("no active object at " + path);
            else action(go);
        }

        static PointerEventData Pointer(GameObject over)
        {
            EventSystem.PointerOver = over;
            return new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left, position = Input.mousePosition, pressPosition = Input.mousePosition, pointerEnter = over };
        }

        /// <summary>A click, as the input module sends it: down and up to the pressed handler, then the click.</summary>
        static void Click(GameObject go, PointerEventData.InputButton button)
        {
            var data = Pointer(go);
            data.button = button;
            ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerEnterHandler);
            var pressed = ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerDownHandler) ?? ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
            data.pointerPress = pressed;
            ExecuteEvents.Execute(pressed, data, ExecuteEvents.pointerUpHandler);
            if (pressed != null && pressed == ExecuteEvents.GetEventHandler<IPointerClickHandler>(go))
                ExecuteEvents.Execute(pressed, data, ExecuteEvents.pointerClickHandler);
        }

        /// <summary>
        /// A drag from one object to another: begin and drag on the first, drop on the second, then the end of the drag.
        /// Paths may hold spaces: the two are split at the first space where both name an active object.
        /// </summary>
        void Drag(string rest)
        {
            int split = Enumerable.Range(0, rest.Length).Where(i => rest[i] == ' ')
                .FirstOrDefault(i => Resolve(rest.Substring(0, i)) != null && Resolve(rest.Substring(i + 1).Trim()) != null);
            var paths = split > 0 ? new[] { rest.Substring(0, split), rest.Substring(split + 1).Trim() } : rest.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (paths.Length < 2)
            {
                _out.WriteLine("drag needs two paths");
                return;
            }
            WithObject(paths[0], from => WithObject(paths[1], to =>
            {
                if (OnBoard(from))
                {
                    BoardDrag(from, to);
                    return;
                }
                if (ExecuteEvents.GetEventHandler<IPointerDownHandler>(from) == null && ExecuteEvents.GetEventHandler<IDragHandler>(from) == null)
                {
                    MouseDrag(from, to);
                    return;
                }
                var data = Pointer(from);
                data.pointerPress = ExecuteEvents.ExecuteHierarchy(from, data, ExecuteEvents.pointerDownHandler);
                data.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(from);
                data.dragging = true;
                ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.beginDragHandler);
                Vector3 target = to.transform.position;
                data.position = new Vector2(target.x, target.y);
                data.pointerEnter = to;
                EventSystem.PointerOver = to;
                ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.dragHandler);
                ExecuteEvents.ExecuteHierarchy(to, data, ExecuteEvents.dropHandler);
                ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.endDragHandler);
                ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerUpHandler);
                data.dragging = false;
            }));
        }

        /// <summary>
        /// A drag of a UI object that takes no drag events: the game reads the mouse's button itself, as on the board.
        /// The pointer enters the object, the button goes down, and it is held while the pointer leaves for the other
        /// object, where it goes up.
        /// </summary>
        static void MouseDrag(GameObject from, GameObject to)
        {
            MoveMouse(from.transform.position);
            ExecuteEvents.ExecuteHierarchy(from, Pointer(from), ExecuteEvents.pointerEnterHandler);
            Rewired.ReInput.Press("Mouse Primary");
            Engine.Step();
            Rewired.ReInput.Press("Mouse Primary");
            ExecuteEvents.ExecuteHierarchy(from, Pointer(to), ExecuteEvents.pointerExitHandler);
            MoveMouse(to.transform.position);
            ExecuteEvents.ExecuteHierarchy(to, Pointer(to), ExecuteEvents.pointerEnterHandler);
            Engine.Step();
            Engine.Step();
            ExecuteEvents.ExecuteHierarchy(to, Pointer(to), ExecuteEvents.pointerExitHandler);
        }

        /// <summary>Types TEXT into the input field at PATH, as the keyboard would, replacing what it held. PATH may hold spaces.</summary>
        void Type(string rest)
        {
            int split = Enumerable.Range(0, rest.Length).Where(i => rest[i] == ' ')
                .FirstOrDefault(i => Resolve(rest.Substring(0, i)) is GameObject go && go.GetComponent<InputField>() != null);
            if (split <= 0)
            {
                _out.WriteLine("type needs an input field's path and the text, e.g. type Canvas/Name Ysolde");
                return;
            }
            Resolve(rest.Substring(0, split)).GetComponent<InputField>().text = rest.Substring(split + 1);
        }

        void Mouse(string rest)
        {
            var parts = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 2 && float.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
                && float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
                MoveMouse(new Vector3(x, y, 0f));
            else _out.WriteLine("mouse needs two numbers, e.g. mouse 300 400");
        }

        /// <summary>Moves the mouse; Rewired's "Mouse Moved" axis reports it on the next frame.</summary>
        static void MoveMouse(Vector3 position)
        {
            Rewired.ReInput.SetAxis("Mouse Moved", Vector3.Distance(position, Input.mousePosition) + 1f);
            Input.mousePosition = position;
        }

        /// <summary>A square of the board, what stands on it, or another world object with a collider (a die): the mouse reaches it through the camera.</summary>
        static bool OnBoard(GameObject go)
        {
            return go.GetComponentInParent<SolroRel.ISquareScript>() != null || go.GetComponentInParent<SolroRel.Units.ICombatObject>() != null || go.GetComponent<Collider>() != null;
        }

        /// <summary>The mouse moves over a world object, leaving the UI object that it was over.</summary>
        static void MouseOver(GameObject go)
        {
            var left = EventSystem.PointerOver;
            EventSystem.PointerOver = null;
            if (left != null) ExecuteEvents.ExecuteHierarchy(left, new PointerEventData(EventSystem.current), ExecuteEvents.pointerExitHandler);
            MoveMouse(Camera.main.WorldToScreenPoint(go.transform.position));
            Engine.Step();
        }

        /// <summary>A click on the board: the mouse moves over the object, then the button goes down for a frame and up.</summary>
        static void BoardClick(GameObject go, string mouseButton)
        {
            MouseOver(go);
            Rewired.ReInput.Press(mouseButton);
            Engine.Step();
            Engine.Step();
        }

        /// <summary>
        /// A drag from the board: the button goes down over one object, is held while the mouse moves to the other (on
        /// the board, a frame on each square between, or a UI object that the pointer enters), and goes up there.
        /// </summary>
        static void BoardDrag(GameObject from, GameObject to)
        {
            MouseOver(from);
            Rewired.ReInput.Press("Mouse Primary");
            Engine.Step();
            Rewired.ReInput.Press("Mouse Primary");
            if (OnBoard(to))
            {
                Vector3 start = from.transform.position, end = to.transform.position;
                int squares = Mathf.RoundToInt(Mathf.Max(Mathf.Abs(end.x - start.x), Mathf.Abs(end.z - start.z)));
                for (int i = 1; i < squares; i++)
                {
                    MoveMouse(Camera.main.WorldToScreenPoint(Vector3.Lerp(start, end, (float)i / squares)));
                    Engine.Step();
                    Rewired.ReInput.Press("Mouse Primary");
                }
                MoveMouse(Camera.main.WorldToScreenPoint(end));
            }
            else
            {
                MoveMouse(to.transform.position);
                ExecuteEvents.ExecuteHierarchy(to, Pointer(to), ExecuteEvents.pointerEnterHandler);
            }
            Engine.Step();
            Engine.Step();
        }
    }
}
