/*
 * Shares a remote image through the Android share sheet while a loading dialog is shown. The image
 * is downloaded with the Forms image loader, written to the public Downloads folder, and attached
 * to an ACTION_SEND intent along with an optional text message. ShareAsync only forwards to Share,
 * with the arguments in swapped order. Errors are sent to EventTracker, and the loading dialog is
 * hidden in every case.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.Content;
using TordeVo.Analytics;
using TordeVo.Interfaces;
using Plugin.CurrentActivity;
using Java.IO;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Uri = Android.Net.Uri;

namespace TordeVo.Droid.Implementations
{
    public class PrisaviaShare : IPrisaviaShare
    {
        public Task ShareAsync(string url, string message)
        {
            return Share(message, url);
        }

        public async Task Share(string message, string url)
        {
            try
            {
                UserDialogs.Instance.ShowLoading("Preparando imagem para compartilhamento...");
                await Task.Run(async () =>
                {
                    // For example, a URL ending in "photo.PNG" gives "png" and the MIME type
                    // "image/png"; a URL with no extension gives an empty string.
                    var extension = System.IO.Path.GetExtension(url)?.Trim(new[] { '.' }).ToLower();

                    var intent = new Intent(Intent.ActionSend);
                    intent.SetType($"image/{extension}");
                    intent.SetFlags(ActivityFlags.GrantReadUriPermission);

                    var imageSource = ImageSource.FromUri(new System.Uri(url));
                    var imageLoader = new ImageLoaderSourceHandler();
                    var image = await imageLoader.LoadImageAsync(imageSource, CrossCurrentActivity.Current.Activity);

                    // The file name is fixed apart from its extension, so each share overwrites
                    // the previous file of the same type.
                    var file = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDownloads + Java.IO.File.Separator + $"gdashare1.{extension}");

                    using (var fs = new FileStream(file.AbsolutePath, FileMode.Create))
                    {
                        // Only "png" is saved as PNG; every other extension is written as JPEG at
                        // quality 100.
                        image.Compress(extension == "png" ? Bitmap.CompressFormat.Png : Bitmap.CompressFormat.Jpeg, 100, fs);
                    }

                    if (!string.IsNullOrWhiteSpace(message))
                    {
                        intent.PutExtra(Intent.ExtraText, message);
                    }

                    // On API 26 and later the file is exposed through a FileProvider whose
                    // authority is the package name plus ".fileprovider", which must match the
                    // manifest; earlier versions pass a plain file URI.
                    if ((int)Build.VERSION.SdkInt >= 26)
                    {
                        intent.PutExtra(Intent.ExtraStream, FileProvider.GetUriForFile(CrossCurrentActivity.Current.Activity, CrossCurrentActivity.Current.Activity.PackageName + ".fileprovider", file));
                    }
                    else
                    {
                        intent.PutExtra(Intent.ExtraStream, Uri.FromFile(file));
                    }

                    // Hidden here so the dialog is gone before the chooser opens; the finally
                    // block hides it again if an exception skipped this line.
                    UserDialogs.Instance.HideLoading();

                    var chooserIntent = Intent.CreateChooser(intent, "Compartilhar");
                    CrossCurrentActivity.Current.Activity.StartActivity(chooserIntent);
                });
            }
            catch (Exception ex)
            {
                EventTracker.TrackException(ex, "Share");
            }
            finally
            {
                UserDialogs.Instance.HideLoading();
            }
        }
    }
}
