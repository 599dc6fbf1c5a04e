/*
 * Writes raw image bytes to a timestamped .jpg in the device's public DCIM folder. It then
 * broadcasts a media-scan intent through the current activity so the system media index picks up
 * the new file. Any exception from writing or broadcasting is printed to the console instead of
 * being thrown to the caller.
 */
using System;
using NasaAppLibrary.Interfaces;
using Android.App;
using Android.OS;
using Android.Content;
using System.IO;
using System.Diagnostics;
using static Xamarin.Essentials.Permissions;
using Android;
using Java.IO;
using Plugin.CurrentActivity;
using static Xamarin.Essentials.Platform;

namespace DailyNasaImage.Droid.Implementations
{
    public class MediaLibrary : IMediaLibrary
    {
        public void SavePictureToDisk(string filename, byte[] imageData)
        {
            
            var docFolder = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDcim).AbsolutePath;
            // The stamp is 17 digits (year through milliseconds), so "apod" becomes "apod" plus
            // those digits plus ".jpg", and repeated saves of one name rarely collide.
            var fileName = filename + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".jpg";
            var picturePath = System.IO.Path.Combine(docFolder, fileName);
            try
            {
                System.IO.File.WriteAllBytes(picturePath, imageData);
                var mediaScanIntent = new Intent(Intent.ActionMediaScannerScanFile);
                mediaScanIntent.SetData(Android.Net.Uri.FromFile(new Java.IO.File(picturePath)));
             

                CrossCurrentActivity.Current.Activity.SendBroadcast(mediaScanIntent);
                               
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.ToString());
            }
        }
       
    }
}
