// Stand-in for the Rewired input plug-in: players whose actions hold what the start feeds them for the current frame.
// An action has a value each frame (a pressed button is 1); ReInput.Press and ReInput.SetAxis feed the next frame,
// and the player's frame loop (Engine.Step) moves the fed values in and clears them after.
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    public static class ReInput
    {
        /// <summary>Rewired's id of the system player, which the game reads the mouse and keyboard from.</summary>
        public const int SystemPlayerId = 9999999;

        public static PlayerHelper players { get; } = new PlayerHelper();

        /// <summary>Presses the action for the next frame: down and held in it, up in the one after. The system player's, unless one is named.</summary>
        public static void Press(string action) { Press(action, SystemPlayerId); }
        public static void Press(string action, int playerId) { players.GetPlayer(playerId).Feed(action, 1f); }

        /// <summary>Sets the action's axis value for the next frame. The system player's, unless one is named.</summary>
        public static void SetAxis(string action, float value) { SetAxis(action, value, SystemPlayerId); }
        public static void SetAxis(string action, float value, int playerId) { players.GetPlayer(playerId).Feed(action, value); }

        internal static void BeginFrame()
        {
            foreach (var player in players.All) player.BeginFrame();
        }

        internal static void Reset() { players.Clear(); }

        public sealed class PlayerHelper
        {
            readonly Dictionary<int, Player> _players = new Dictionary<int, Player>();

            public Player SystemPlayer { get { return GetPlayer(SystemPlayerId); } }

            /// <summary>The player with the id; the stand-in makes one for any id not below 0 on first use.</summary>
            public Player GetPlayer(int playerId)
            {
                if (playerId < 0) return null;
                if (!_players.TryGetValue(playerId, out var player)) _players[playerId] = player = new Player();
                return player;
            }

            internal IEnumerable<Player> All { get { return _players.Values; } }
            internal void Clear() { _players.Clear(); }
        }
    }

    public sealed class Player
    {
        readonly Dictionary<string, float> _fed = new Dictionary<string, float>();
        Dictionary<string, float> _current = new Dictionary<string, float>(), _previous = new Dictionary<string, float>();
        readonly Dictionary<string, float> _lastDown = new Dictionary<string, float>(), _downBefore = new Dictionary<string, float>();

        internal Player() { }

        public ControllerHelper controllers { get; } = new ControllerHelper();

        public float GetAxis(string actionName) { return Value(_current, actionName); }
        public bool GetButton(string actionName) { return Value(_current, actionName) != 0f; }
        public bool GetButtonDown(string actionName) { return Value(_current, actionName) != 0f && Value(_previous, actionName) == 0f; }
        public bool GetButtonUp(string actionName) { return Value(_current, actionName) == 0f && Value(_previous, actionName) != 0f; }

        /// <summary>Down this frame, and the press before it went down no more than speed seconds (real time) earlier.</summary>
        public bool GetButtonDoublePressDown(string actionName, float speed)
        {
            return GetButtonDown(actionName) && _downBefore.TryGetValue(actionName, out float before) && _lastDown[actionName] - before <= speed;
        }

        static float Value(Dictionary<string, float> values, string actionName) { return values.TryGetValue(actionName, out float value) ? value : 0f; }

        internal void Feed(string actionName, float value) { _fed[actionName] = value; }

        internal void BeginFrame()
        {
            _previous = _current;
            _current = new Dictionary<string, float>(_fed);
            _fed.Clear();
            foreach (var action in _current.Keys)
            {
                if (!GetButtonDown(action)) continue;
                if (_lastDown.TryGetValue(action, out float last)) _downBefore[action] = last;
                _lastDown[action] = Time.unscaledTime;
            }
        }

        public sealed class ControllerHelper
        {
            internal ControllerHelper() { }

            public MapHelper maps { get; } = new MapHelper();

            /// <summary>The controller maps, by category. The stand-in keeps whether each is enabled; as the start feeds actions directly, no map filters them.</summary>
            public sealed class MapHelper
            {
                readonly Dictionary<string, bool> _enabled = new Dictionary<string, bool>();

                internal MapHelper() { }

                public void SetMapsEnabled(bool state, string categoryName) { _enabled[categoryName] = state; }
            }
        }
    }
}
