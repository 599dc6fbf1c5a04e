/*
 * Exposes CallInit, which runs the Community Toolkit's XCT.Init.
 */
using Xamarin.CommunityToolkit.Helpers;

namespace Xamarin.CommunityToolkit.Initializer
{
    internal sealed class XCTInitCaller
    {
        public void CallInit() =>
            XCT.Init();
    }
}
