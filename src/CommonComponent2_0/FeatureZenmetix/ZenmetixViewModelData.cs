/*
 * Holds the ZENMETIX feature's settings as a keyed dictionary of typed parameters, plus two
 * multiply factors kept outside that dictionary. The public constructor builds the dictionary,
 * fills in bounds and starting values, and attaches the Zenmetix validator and corrector
 * delegates. The private constructor serves Clone: it fills a fresh dictionary by copying another
 * instance instead of applying defaults. Each wrapper property casts the dictionary entry stored
 * under a ParameterKeys key, so the dictionary has to be built before any wrapper is read. Copy
 * and the private constructor move the two factors themselves and hand the parameters to the base
 * Copy.
 */
using System.Linq;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeatureGenerics.Validator;

namespace FeatureZenmetix
{
    /// <inheritdoc />
    public class ZenmetixViewModelData : FeatureViewModel
    {
        // Metadata

        /// <inheritdoc />
        public ZenmetixViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Must run before SetDefaults, because every wrapper property indexes Parameters and
            // the entries have to exist first.
            InitializeParameterDictionary();

            SetDefaults();

            // Validation and correction go through ZenmetixModelValidator, and both constructors
            // assign the same pair, so clones validate the same way.
            ValidateModelDelegate = ZenmetixModelValidator.ValidateModelMethod;
            CorrectModelDelegate = ZenmetixModelValidator.CorrectModelMethod;
        }
        /// <inheritdoc />
        private ZenmetixViewModelData(ZenmetixViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            ValidateModelDelegate = ZenmetixModelValidator.ValidateModelMethod;
            CorrectModelDelegate = ZenmetixModelValidator.CorrectModelMethod;

            // SetDefaults is not called here. The factors come from the source model, and the
            // fresh dictionary built next is filled by base.Copy, so the clone ends up with the
            // source's values, not the defaults.
            ActiveDimLevelMultiplyFactor = model.ActiveDimLevelMultiplyFactor;
            InactiveDimLevelMultiplyFactor = model.InactiveDimLevelMultiplyFactor;
            InitializeParameterDictionary();
            base.Copy(model);
        }

        // Model
    

        /// <summary>
        /// On or off dim level multiply factor
        /// </summary>
        public double ActiveDimLevelMultiplyFactor { get; set; }

        /// <summary>
        /// Off or on dim level multiply factor
        /// </summary>
        public double InactiveDimLevelMultiplyFactor { get; set; }

        // Wrappers

        /// <summary>
        /// ZENMETIX mode
        /// </summary>
        public Parameter<int> Mode => (Parameter<int>)Parameters[ParameterKeys.ModeKey];
       
        /// <summary>
        /// On dim level
        /// </summary>
        public Parameter<int> ActiveDimLevel => (Parameter<int>)Parameters[ParameterKeys.ActiveDimLevelKey];
        
        /// <summary>
        /// Off dim level
        /// </summary>
        public Parameter<int> InactiveDimLevel => (Parameter<int>)Parameters[ParameterKeys.InactiveDimLevelKey];
       
        /// <summary>
        /// ZENMETIX polarity
        /// </summary>
        public Parameter<int> Polarity => (Parameter<int>)Parameters[ParameterKeys.PolarityKey];
        
        /// <summary>
        /// Output fade on when off
        /// </summary>
        public Parameter<int> FadeOnTime => (Parameter<int>)Parameters[ParameterKeys.FadeOnTimeKey];
        
        /// <summary>
        /// When light is off This parameter counts down the number of seconds 
        /// before the light is turned on. If the parameter is set to 0 the 
        /// light is turned on immediately. 
        /// </summary>
        public Parameter<int> HoldOffDelay => (Parameter<int>)Parameters[ParameterKeys.HoldOffDelayKey];
        
        /// <summary>
        /// Fade light
        /// </summary>
        public Parameter<int> FadeOffTime => (Parameter<int>)Parameters[ParameterKeys.FadeOffTimeKey];
        
        /// <summary>
        /// When the light is on This parameter counts down the number of seconds 
        /// before the light is turned off. If the parameter is set to 0 the light 
        /// is turned off immediately. The minimum On time is always 1 second.
        /// </summary>
        public Parameter<int> SwitchOffDelay => (Parameter<int>)Parameters[ParameterKeys.SwitchOffDelayKey];
       

        /// <summary>
        /// Enable output off
        /// </summary>
        public Parameter<bool> EnableOutputOff => (Parameter<bool>)Parameters[ParameterKeys.EnableOutputOffKey];

        // Functions

        /// <inheritdoc />
        /// <summary>
        /// Creates a deep copy of the current view model
        /// </summary>
        /// <returns>Copied view model</returns>
        public override object Clone()
        {
            // Goes through the private constructor, so the result is a ZenmetixViewModelData even
            // when this is a ZenmetixViewModel. Its parameters are new objects from a fresh
            // dictionary, filled by base.Copy.
            return new ZenmetixViewModelData(this);
        }
        /// <inheritdoc />
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // A null argument or any other feature type gives false. The two multiply factors are
            // not part of this comparison; only what EqualsWithParams checks counts.
            var otherModel = other as ZenmetixViewModelData;
            return otherModel != null &&
                   EqualsWithParams(otherModel, compareEnable, compareConfiguration);
        }
        /// <inheritdoc />
        public override void Copy(FeatureViewModel model)
        {
            // Rejects null and any other view model type with ArgumentException before anything is
            // assigned, so a failed copy leaves this instance unchanged.
            var diffModel = model as ZenmetixViewModelData; if (diffModel == null) throw new System.ArgumentException(StringConstants.Get(34972));
            // The factors are plain properties, not Parameters entries, so they are copied here
            // directly before base.Copy runs.
            ActiveDimLevelMultiplyFactor = diffModel.ActiveDimLevelMultiplyFactor;
            InactiveDimLevelMultiplyFactor = diffModel.InactiveDimLevelMultiplyFactor;

            base.Copy(model);
            // One change notification is raised after all values are in place.
            InvokeViewModelChanged(IntConstants.Get(1) != 0);
        }
        /// <inheritdoc />
        public sealed override void InitializeParameterDictionary()
        {
            // Builds a new dictionary and replaces Parameters wholesale, so earlier Parameter
            // objects are dropped. Each entry is stored under the same key string it is created
            // with. Both dim levels carry a percentage unit and the four timing parameters a
            // seconds unit; mode, polarity and the output-off flag have none. The method is sealed
            // and is called from both constructors.
            var dic = new System.Collections.Generic.Dictionary<string, Parameter>
            {
                { ParameterKeys.ModeKey, new Parameter<int>(ParameterKeys.ModeKey, Strings.ModeLabel) },

                { ParameterKeys.ActiveDimLevelKey,
                    new Parameter<int>(ParameterKeys.ActiveDimLevelKey, Strings.ActiveDimLevelLabel)
                    {
                        Unit = FeatureGenericStrings.ViewModel_Percentage
                    }
                },
                { ParameterKeys.InactiveDimLevelKey,
                    new Parameter<int>(ParameterKeys.InactiveDimLevelKey, Strings.InactiveDimLevelLabel)
                    {
                        Unit = FeatureGenericStrings.ViewModel_Percentage
                    }
                },
                { ParameterKeys.PolarityKey, new Parameter<int>(ParameterKeys.PolarityKey, Strings.PolarityLabel) },
                { ParameterKeys.FadeOnTimeKey, 
                    new Parameter<int>(ParameterKeys.FadeOnTimeKey, Strings.FadeOnTimeLabel)
                    {
                        Unit = FeatureGenericStrings.ViewModel_Seconds
                    }
                },
                { ParameterKeys.HoldOffDelayKey,
                    new Parameter<int>(ParameterKeys.HoldOffDelayKey, Strings.HoldOffDelayLabel)
                    {
                        Unit = FeatureGenericStrings.ViewModel_Seconds
                    }
                },
                { ParameterKeys.FadeOffTimeKey,
                    new Parameter<int>(ParameterKeys.FadeOffTimeKey, Strings.FadeOffTimeLabel)
                    {
                        Unit = FeatureGenericStrings.ViewModel_Seconds
                    }
                },
                { ParameterKeys.SwitchOffDelayKey,
                    new Parameter<int>(ParameterKeys.SwitchOffDelayKey, Strings.SwitchOffDelayLabel)
                    {
                        Unit = FeatureGenericStrings.ViewModel_Seconds
                    }
                },
                { ParameterKeys.EnableOutputOffKey, new Parameter<bool>(ParameterKeys.EnableOutputOffKey, Strings.EnableOutputOffLabel) }
            };
            Parameters = dic;
        }

        /// <summary>
        /// Sets the starting state for a new model: the enabled flag, both multiply factors, and a
        /// Max, Min and Value for each integer parameter. EnableOutputOff only gets a value.
        /// </summary>
        private void SetDefaults()
        {
            _enabled = IntConstants.Get(1) != 0;

            ActiveDimLevelMultiplyFactor = IntConstants.GetDouble(2);
            InactiveDimLevelMultiplyFactor = IntConstants.GetDouble(2);

            // Mode's bounds and start value come from the keys of ZenmetixViewModelDefaults.Modes,
            // so adding a mode there widens the allowed range without changing this method. Each
            // access to Modes builds a new dictionary, so these three lines read three separate
            // instances, and Value takes whichever key enumerates first.
            Mode.Max = ZenmetixViewModelDefaults.Modes.Keys.Max();
            Mode.Min = ZenmetixViewModelDefaults.Modes.Keys.Min();
            Mode.Value = ZenmetixViewModelDefaults.Modes.Keys.First();

            ActiveDimLevel.Max = IntConstants.Get(13);
            ActiveDimLevel.Min = IntConstants.Get(1);
            ActiveDimLevel.Value = IntConstants.Get(13);

            InactiveDimLevel.Max = IntConstants.Get(13);
            InactiveDimLevel.Min = IntConstants.Get(1);
            InactiveDimLevel.Value = IntConstants.Get(21);

            Polarity.Max = IntConstants.Get(0);
            Polarity.Min = IntConstants.Get(1);
            Polarity.Value = IntConstants.Get(0);

            FadeOnTime.Max = IntConstants.Get(15);
            FadeOnTime.Min = IntConstants.Get(1);
            FadeOnTime.Value = IntConstants.Get(1);

            HoldOffDelay.Max = IntConstants.Get(17);
            HoldOffDelay.Min = IntConstants.Get(1);
            HoldOffDelay.Value = IntConstants.Get(1);

            FadeOffTime.Max = IntConstants.Get(15);
            FadeOffTime.Min = IntConstants.Get(1);
            FadeOffTime.Value = IntConstants.Get(1);

            SwitchOffDelay.Max = IntConstants.Get(17);
            SwitchOffDelay.Min = IntConstants.Get(1);
            SwitchOffDelay.Value = IntConstants.Get(1);

            EnableOutputOff.Value = IntConstants.Get(1) != 0;
        }


        /// <summary>
        /// Each key is fetched from StringConstants on every access. The same property both stores
        /// an entry and reads it back, which keeps InitializeParameterDictionary and the wrappers
        /// in agreement.
        /// </summary>
        private static class ParameterKeys
        {
            public static string ModeKey => StringConstants.Get(35015);
            public static string ActiveDimLevelKey => StringConstants.Get(35010);
            public static string InactiveDimLevelKey => StringConstants.Get(35027);
            public static string PolarityKey => StringConstants.Get(35106);
            public static string FadeOnTimeKey => StringConstants.Get(35125);
            public static string HoldOffDelayKey => StringConstants.Get(35134);
            public static string FadeOffTimeKey => StringConstants.Get(35085);
            public static string SwitchOffDelayKey => StringConstants.Get(35089);
            public static string EnableOutputOffKey => StringConstants.Get(35174);
        }
    }
}
