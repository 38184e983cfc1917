// Stands in for the RichUnity plugin's Property: a bounded int value that reports its changes.
using System;
using System.Text.Json.Serialization;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Plugins.RichUnity.Properties
{
    [Serializable]
    public class Property
    {
        public int InitialValue;
        public int MinValue;
        public int MaxValue = int.MaxValue;
        [SerializeField, JsonInclude] private int currentValue;
        [JsonIgnore] public UnityEvent<Property> OnValueChangedEvent = new UnityEvent<Property>();

        [JsonIgnore]
        public int CurrentValue
        {
            get { return currentValue; }
            set
            {
                value = Mathf.Clamp(value, MinValue, MaxValue);
                if (value == currentValue) return;
                currentValue = value;
                OnValueChangedEvent.Invoke(this);
            }
        }

        public void Init()
        {
            currentValue = Mathf.Clamp(InitialValue, MinValue, MaxValue);
            OnValueChangedEvent.Invoke(this);
        }

        public void AddValue(int value)
        {
            CurrentValue += value;
        }

        public static implicit operator int(Property property)
        {
            return property.CurrentValue;
        }
    }
}
