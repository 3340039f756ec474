// Stands in for the native host: opens the output a notification refers to (here it prints the
// request).
using System;
using SnagitCommonDotNet;

namespace Example.Host
{
    public class ToasterControllerHost : IToasterController
    {
        public void OnViewOutput() => Console.WriteLine("host: view output");
    }
}
