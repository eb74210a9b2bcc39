using System;
using System.Collections.Generic;
using System.Linq;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

namespace FeatureZenmetix
{
    /// <summary>
    /// Validates and corrects the ranges of a ZENMETIX view model
    /// </summary>
    public static class ZenmetixModelValidator
    {
        /// <summary>
        /// One message per parameter whose value lies outside its range
        /// </summary>
        /// <returns>The messages, empty when the model is valid</returns>
        public static List<string> ValidateModelMethod(FeatureViewModel model)
        {
            return OutOfRange(model)
                .Select(p => string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, p.Label, string.Format("{0}..{1}", p.Min, p.Max)))
                .ToList();
        }

        /// <summary>
        /// Sets each value outside its range to the nearer bound
        /// </summary>
        public static void CorrectModelMethod(FeatureViewModel model)
        {
            foreach (var parameter in OutOfRange(model))
            {
                parameter.Value = Math.Clamp(parameter.Value, parameter.Min, parameter.Max);
            }
        }

        private static List<Parameter<int>> OutOfRange(FeatureViewModel model)
        {
            return model.Parameters.Values.OfType<Parameter<int>>()
                .Where(p => p.Value < p.Min || p.Value > p.Max)
                .ToList();
        }
    }
}
