// Stand-ins, not rebuilt, for the outside code the game uses: UniRx's reactive properties (values
// only), CnControls' on-screen buttons, Amplitude's analytics, the standard assets' 2D follow camera,
// and the app store's billing.
using System.Collections.Generic;
using UnityEngine;

namespace UniRx
{
    public class ReactiveProperty<T>
    {
        public ReactiveProperty() { }
        public ReactiveProperty(T initialValue) { Value = initialValue; }

        public T Value { get; set; }
    }

    public class FloatReactiveProperty : ReactiveProperty<float>
    {
        public FloatReactiveProperty(float initialValue) : base(initialValue) { }
    }
}

namespace CnControls
{
    /// <summary>The on-screen buttons; the host presses and releases them.</summary>
    public static class CnInputManager
    {
        static readonly HashSet<string> pressed = new HashSet<string>();

        public static bool GetButton(string buttonName) { return pressed.Contains(buttonName); }
        public static void Press(string buttonName) { pressed.Add(buttonName); }
        public static void Release(string buttonName) { pressed.Remove(buttonName); }
        internal static void Clear() { pressed.Clear(); }
    }
}

/// <summary>Analytics, not rebuilt: an event is only logged.</summary>
public class Amplitude
{
    public static readonly Amplitude Instance = new Amplitude();

    public void logEvent(string eventName) { Debug.Log("Analytics event: " + eventName); }
}

namespace UnityStandardAssets._2D
{
    public class Camera2DFollow : MonoBehaviour
    {
        public Transform target;

        void Update()
        {
            if (target != null)
                transform.position = new Vector3(target.position.x, target.position.y, transform.position.z);
        }
    }
}

namespace Billing
{
    /// <summary>
    /// The app store, not rebuilt: it knows no prices and answers every purchase unpaid. Only a
    /// test's own call may give it a price or make it answer paid.
    /// </summary>
    public static class Store
    {
        static readonly Dictionary<string, string> prices = new Dictionary<string, string>();
        static bool paid;

        public static Dictionary<string, string> Prices() { return new Dictionary<string, string>(prices); }
        public static bool Purchase(string productId) { return paid; }

        public static void SetPriceForTest(string productId, string price) { prices[productId] = price; }
        public static void SetPaidForTest(bool answer) { paid = answer; }

        internal static void Clear()
        {
            prices.Clear();
            paid = false;
        }
    }
}
