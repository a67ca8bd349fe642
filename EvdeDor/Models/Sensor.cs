/*
 * Holds one RDM sensor's definition and its latest current, lowest and highest readings, already
 * mapped through the definition's GetMappedValue. Setting LastValue always raises SensorUpdated;
 * the extremes raise it only when their value changes. Id, description and mapped range come
 * straight from the wrapped definition.
 */
using System;

namespace EvdeDor.Models
{
    public class Sensor
    {
        private float _lastValue;
        float _highestValue;
        float _lowestValue;

        public event Action SensorUpdated;

        public float LastValue
        {
            get
            {
                return _lastValue;
            }
            set
            {
                _lastValue = value;

                SensorUpdated?.Invoke();
            }
        }
        public float HighestValue
        {
            get 
            {
                return _highestValue;
            }
            set 
            {
                // Exact float comparison: any difference, however small, counts as a change.
                if (_highestValue != value)
                {
                    _highestValue = value;
                    SensorUpdated?.Invoke();
                }
            }
                
        }

        public float LowestValue
        {
            get
            {
                return _lowestValue;
            }
            set
            {
                if (_lowestValue != value)
                {
                    _lowestValue = value;
                    SensorUpdated?.Invoke();
                }
            }
        }
        /// <summary>
        /// Set to the concrete type of the Device that created the sensor.
        /// </summary>
        public Type LampType { get; private set; }

        RDMLib.Models.SensorDefinition rdmSensor;

        public float GetMappedValue(short val)
        {
            return rdmSensor.GetMappedValue(val);
        }

        public byte SensorId
        {
            get => rdmSensor.SensorId;
        }
        public string Description
        {
            get => rdmSensor.Description;
        }

        /// <summary>
        /// Range limits go through the same mapping as readings, so they compare directly with
        /// LastValue.
        /// </summary>
        public float RangeMinimun
        {
            get => rdmSensor.GetMappedValue(rdmSensor.RangeMinimun);
        }
        public float RangeMaximum
        {
            get => rdmSensor.GetMappedValue(rdmSensor.RangeMaximum);
        }

        

        public Sensor(RDMLib.Models.SensorDefinition rdmSensor, Type ownerType)
        {
            this.rdmSensor = rdmSensor;
            this.LampType = ownerType;
        }
    }
}
