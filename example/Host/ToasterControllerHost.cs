// Stands in for the native host: opens the output a notification refers to (here it prints and
// counts the request).
using System;
using SnagitCommonDotNet;

namespace Example.Host
{
    public class ToasterControllerHost : IToasterController
    {
        public int ViewOutputCalls { get; private set; }

        public void OnViewOutput()
        {
            ViewOutputCalls++;
            Console.WriteLine("host: view output");
        }
    }
}
