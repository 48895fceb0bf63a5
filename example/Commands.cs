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
    /// <summary>The typed commands: frames, show, click, drag, key, button, mouse and quit.</summary>
    public sealed class Commands
    {
        const string Help = "commands: frames N | show | click PATH | drag PATH PATH | key NAME | button NAME | mouse X Y | quit";
        readonly TextWriter _out;

        public Commands(TextWriter output) { _out = output; }

        public void Run(string line)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) return;
            int space = line.IndexOf(' ');
            string verb = space < 0 ? line : line.Substring(0, space);
            string rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
            switch (verb)
            {
                case "frames":
                    if (int.TryParse(rest, out int count) && count >= 0) Engine.Frames(count);
                    else _out.WriteLine("frames needs a count, e.g. frames 60");
                    break;
                case "show": Show(); break;
                case "click": WithObject(rest, Click); break;
                case "drag": Drag(rest); break;
                case "key":
                    if (Enum.TryParse(rest, true, out KeyCode key))
                    {
                        Input.PressKey(key);
                        Engine.Step();
                    }
                    else _out.WriteLine("no key named " + rest);
                    break;
                case "button": _out.WriteLine("no input action named " + rest); break;
                case "mouse": Mouse(rest); break;
                case "quit": Application.Quit(); break;
                default: _out.WriteLine(Help); break;
            }
        }

        /// <summary>Prints the active objects that hold text, buttons, toggles or sliders, with their paths and values.</summary>
        void Show()
        {
            _out.WriteLine("scene: " + SceneManager.GetActiveScene().name + ", frame " + Time.frameCount);
            foreach (var go in UnityEngine.Object.FindObjectsOfType<GameObject>())
            {
                string value = Describe(go);
                if (value != null) _out.WriteLine(PathOf(go) + " " + value);
            }
        }

        static string Describe(GameObject go)
        {
            if (go.GetComponent<Slider>() is Slider slider)
            {
                var area = ((RectTransform)slider.transform).position;
                return string.Format(CultureInfo.InvariantCulture, "[slider {0}..{1} = {2}, x {3}..{4}, y {5}]", slider.minValue, slider.maxValue, slider.value, area.x, area.x + 100, area.y);
            }
            if (go.GetComponent<Button>() is Button button)
                return button.interactable ? "[button]" : "[button, not interactable]";
            if (go.GetComponent<TMP_Text>() is TMP_Text text && go.GetComponentInParent<Button>() == null)
                return "\"" + text.text + "\"";
            if (go.GetComponent<Image>() is Image image && image.sprite != null)
                return string.Format(CultureInfo.InvariantCulture, "[image {0}, alpha {1:0.00}]", image.sprite.name, image.color.a);
            return null;
        }

        static string PathOf(GameObject go)
        {
            return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
        }

        void WithObject(string path, Action<GameObject> action)
        {
            var go = GameObject.Find(path);
            if (go == null) _out.WriteLine("no active object at " + path);
            else action(go);
        }

        static PointerEventData Pointer(GameObject over)
        {
            EventSystem.PointerOver = over;
            return new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left, position = Input.mousePosition, pressPosition = Input.mousePosition, pointerEnter = over };
        }

        /// <summary>A left click, as the input module sends it: down and up to the pressed handler, then the click.</summary>
        static void Click(GameObject go)
        {
            var data = Pointer(go);
            ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerEnterHandler);
            var pressed = ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerDownHandler) ?? ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
            data.pointerPress = pressed;
            ExecuteEvents.Execute(pressed, data, ExecuteEvents.pointerUpHandler);
            if (pressed != null && pressed == ExecuteEvents.GetEventHandler<IPointerClickHandler>(go))
                ExecuteEvents.Execute(pressed, data, ExecuteEvents.pointerClickHandler);
        }

        /// <summary>A drag from one object to another: begin and drag on the first, drop on the second, then the end of the drag.</summary>
        void Drag(string rest)
        {
            var paths = rest.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (paths.Length < 2)
            {
                _out.WriteLine("drag needs two paths");
                return;
            }
            WithObject(paths[0], from => WithObject(paths[1], to =>
            {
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

        void Mouse(string rest)
        {
            var parts = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 2 && float.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
                && float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
                Input.mousePosition = new Vector3(x, y, 0f);
            else _out.WriteLine("mouse needs two numbers, e.g. mouse 300 400");
        }
    }
}
