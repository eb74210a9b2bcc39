// Stand-in for the view model part of the SCADA client's feature framework (FeatureGenerics): only the members the ZENMETIX plug-in calls.
using System;
using System.Collections.Generic;
using System.Linq;
using FeatureGenerics.Validator;

namespace FeatureGenerics.ViewModel
{
    /// <summary>
    /// A setting of a feature, shown with its label and unit.
    /// </summary>
    public abstract class Parameter
    {
        protected Parameter(string key, string label)
        {
            this.Key = key;
            this.Label = label;
        }

        public string Key { get; }

        public string Label { get; }

        public string Unit { get; set; }

        /// <summary>
        /// Raised when the value is set.
        /// </summary>
        public event EventHandler ValueChanged;

        /// <summary>
        /// Takes value, minimum and maximum from a parameter of the same type.
        /// </summary>
        public abstract void CopyFrom(Parameter other);

        public abstract bool ValueEquals(Parameter other);

        protected void OnValueChanged()
        {
            this.ValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <inheritdoc />
    public class Parameter<T> : Parameter
    {
        private T _value;

        public Parameter(string key, string label)
            : base(key, label)
        {
        }

        public T Value
        {
            get
            {
                return this._value;
            }

            set
            {
                this._value = value;
                this.OnValueChanged();
            }
        }

        public T Min { get; set; }

        public T Max { get; set; }

        public override void CopyFrom(Parameter other)
        {
            var parameter = (Parameter<T>)other;
            this.Min = parameter.Min;
            this.Max = parameter.Max;
            this.Value = parameter.Value;
        }

        public override bool ValueEquals(Parameter other)
        {
            return other is Parameter<T> parameter && EqualityComparer<T>.Default.Equals(this.Value, parameter.Value);
        }
    }

    /// <summary>
    /// The settings of one feature as the client shows and edits them.
    /// </summary>
    public abstract class FeatureViewModel
    {
        protected bool _enabled;

        protected FeatureViewModel(string featureId, string readableName, int featureVersion, int? featureIdExtension)
        {
            this.FeatureId = featureId;
            this.ReadableName = readableName;
            this.FeatureVersion = featureVersion;
            this.FeatureIdExtension = featureIdExtension;
        }

        /// <summary>
        /// Raised when the model changes; true when a parameter was set.
        /// </summary>
        public event EventHandler<bool> ViewModelChanged;

        public string FeatureId { get; }

        public string ReadableName { get; }

        public int FeatureVersion { get; }

        public int? FeatureIdExtension { get; }

        public bool Enabled
        {
            get
            {
                return this._enabled;
            }

            set
            {
                this._enabled = value;
            }
        }

        public Dictionary<string, Parameter> Parameters { get; protected set; }

        public ValidateModel ValidateModelDelegate { get; set; }

        public CorrectModel CorrectModelDelegate { get; set; }

        /// <summary>
        /// Takes <see cref="Enabled"/> and each parameter's value, minimum and maximum from the other model.
        /// </summary>
        public virtual void Copy(FeatureViewModel model)
        {
            this._enabled = model.Enabled;
            foreach (var parameter in this.Parameters)
            {
                parameter.Value.CopyFrom(model.Parameters[parameter.Key]);
            }
        }

        public abstract object Clone();

        public abstract bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration);

        public bool EqualsWithParams(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            if (compareEnable && this.Enabled != other.Enabled)
            {
                return false;
            }

            return !compareConfiguration || this.Parameters.All(parameter => parameter.Value.ValueEquals(other.Parameters[parameter.Key]));
        }

        public abstract void InitializeParameterDictionary();

        public void InvokeViewModelChanged(bool parameterChanged)
        {
            this.ViewModelChanged?.Invoke(this, parameterChanged);
        }

        protected void SubscribeEvents()
        {
            foreach (var parameter in this.Parameters.Values)
            {
                parameter.ValueChanged += this.OnParameterChanged;
            }
        }

        protected void UnsubscribeEvents()
        {
            foreach (var parameter in this.Parameters.Values)
            {
                parameter.ValueChanged -= this.OnParameterChanged;
            }
        }

        private void OnParameterChanged(object sender, EventArgs e)
        {
            this.InvokeViewModelChanged(true);
        }
    }
}
