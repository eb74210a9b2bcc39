// Does the client's part: loads the ZENMETIX plug-in, writes a view model to a node of the device stand-in and reads it back.
// Usage: dotnet run --project example -- ActiveDimLevel=80 FadeOnTime=3 EnableOutputOff=true
using System;
using CommLayer;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;

IFeaturePlugin plugin = new FeatureZenmetix.FeatureZenmetix();
var devices = new SimulatedDevices();
var node = new NetworkNode();
FeatureScript script = plugin.GetScript("zenmetix", devices);

FeatureViewModel model = plugin.GetViewModel(2);
model.Enabled = true;
foreach (string argument in args)
{
    string[] keyAndValue = argument.Split('=', 2);
    switch (model.Parameters[keyAndValue[0]])
    {
        case Parameter<int> parameter:
            parameter.Value = int.Parse(keyAndValue[1]);
            break;
        case Parameter<bool> parameter:
            parameter.Value = bool.Parse(keyAndValue[1]);
            break;
    }
}

var problems = model.ValidateModelDelegate(model);
if (problems.Count > 0)
{
    problems.ForEach(Console.WriteLine);
    model.CorrectModelDelegate(model);
}

plugin.GetDataHandler(model).WriteToDevice(script, node);

FeatureViewModel readModel = plugin.GetViewModel(2);
plugin.GetDataHandler(readModel).ReadFromDevice(script, node);

Console.WriteLine("Enabled: {0}", readModel.Enabled);
foreach (Parameter parameter in readModel.Parameters.Values)
{
    object value = parameter is Parameter<int> number ? number.Value : ((Parameter<bool>)parameter).Value;
    Console.WriteLine("{0}: {1} {2}", parameter.Label, value, parameter.Unit);
}
