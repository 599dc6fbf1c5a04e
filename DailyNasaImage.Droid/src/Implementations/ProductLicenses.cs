/*
 * Android implementation of IProductLicenses whose IsAdFree property always returns false, with no
 * stored licence state.
 */
using DailyNasaImage.Droid.Implementations;
using Microsoft.Extensions.DependencyInjection;
using NasaAppLibrary.Interfaces;
using System.Security.Cryptography;
using Xamarin.Forms;

namespace DailyNasaImage.Droid.Implementations
{
    public class ProductLicenses : IProductLicenses
    {
        
        public ProductLicenses() { }
        public bool IsAdFree { get { return false; } }

       }
    }
