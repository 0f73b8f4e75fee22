/*
 * Resolves each command-line argument to a model number, then prints one pipe-separated line with
 * the number, model name, family, family description, USB model ID and default company. Lookups
 * that fall back report through the callback to standard error.
 */
using System;
using Keysight.SA.InstConfInterfaces;

// Prints what ProductNames knows of each model number or model name given on the command line.
if (args.Length == 0)
{
    Console.Error.WriteLine("usage: ProductInfo MODEL_NUMBER_OR_NAME...");
    return 1;
}

ProductNames.OnUnknownValueDelegate report = message => Console.Error.WriteLine(message);

foreach (string arg in args)
{
    // Arguments that fail the model-number check are looked up as model names instead.
    string number = ProductNames.IsValidModelNumber(arg)
        ? arg.ToUpperInvariant()
        : ProductNames.GetModelNumberFromModelName(arg, report);

    Console.WriteLine(string.Join(" | ",
        number,
        ProductNames.GetModelNameFromModelNumber(number, report),
        ProductNames.GetProductFamilyFromModelNumber(number, report),
        ProductNames.GetProductFamilyDescriptionFromModelNumber(number, report),
        ProductNames.GetUsbModelIdFromModelnumber(number, report),
        ProductNames.GetDefaultCompanyForModel(number)));
}

return 0;
