/*
 * Hosts the main window: it scans albums through a chosen scanner plugin, searches image finders
 * for covers of a selected album, and writes a chosen image as that album's cover. Each of these
 * jobs runs in its own BackgroundWorker, which receives its inputs as a tuple or object argument
 * and sends results back to the UI thread, the only thread that changes the three observable
 * collections. Scanned albums flow into _albums, shown through a CollectionViewSource that can
 * hide albums that already have covers. A link button makes one album current, search buttons fill
 * _imagesFound, and a save hyperlink replaces the cover and re-adds the album. Window placement,
 * left column width and scanner choice are saved on closing and restored when the window opens.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;
using System.ComponentModel;
using System.ComponentModel.Composition;
using AlbumArtOrganizer.AlbumScanner;
using AlbumArtOrganizer.ImageFinder;
using AlbumArtOrganizer.Model;

namespace AlbumArtOrganizer.UI
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    [Export("MainWindow", typeof(Window))]
    public partial class MainWindow : Window
    {
        #region Fields

        /// <summary>
        /// Filled by MEF composition with every exported scanner factory; the field stays null
        /// until the container composes this window, so it is only read once the window has loaded.
        /// </summary>
        [ImportMany(typeof(IAlbumScannerFactory))]
        private IEnumerable<IAlbumScannerFactory> _albumScannerFactories;

        /// <summary>
        /// Every exported image finder; bound to the finder list on load, and each finder receives
        /// the selected album in ButtonLinkAlbumClick.
        /// </summary>
        [ImportMany(typeof(IImageFinder))]
        private IEnumerable<IImageFinder> _imageFinders;

        /// <summary>
        /// Gets each scanned album that had no cover when it was reported; it is cleared at each
        /// scan and when a cover is being saved, but albums are not re-added to it afterwards.
        /// </summary>
        private ObservableCollection<IAlbum> _albumsWithoutCoverArt;
        /// <summary>
        /// All scanned albums and the source of _collectionViewSourceAlbums; it is changed only on
        /// the UI thread because the view is bound to it.
        /// </summary>
        private ObservableCollection<IAlbum> _albums;
        private CollectionViewSource _collectionViewSourceAlbums;
        private CollectionViewSource _collectionViewSourceImagesFound;
        /// <summary>
        /// Images from finder searches; results from several finders accumulate here until a search
        /// starts for a different album.
        /// </summary>
        private ObservableCollection<IImage> _imagesFound;
        
        #endregion

        #region Constructor

        public MainWindow()
        {
            // The collections are created once and kept for the window's lifetime; the view
            // sources point at these instances, so handlers clear and refill them instead of
            // replacing them.
            _albums = new ObservableCollection<IAlbum>();
            _albumsWithoutCoverArt = new ObservableCollection<IAlbum>();
            _imagesFound = new ObservableCollection<IImage>();

            InitializeComponent();

            this.Loaded += MainWindow_Loaded;

            // The view sources are XAML resources, so they can only be looked up after
            // InitializeComponent has built them.
            _collectionViewSourceAlbums = Resources["collectionViewSourceAlbums"] as CollectionViewSource;
            _collectionViewSourceAlbums.Source = _albums;
            
            _collectionViewSourceImagesFound = Resources["collectionViewSourceImagesFound"] as CollectionViewSource;
            _collectionViewSourceImagesFound.Source = _imagesFound;

            // Set after _collectionViewSourceAlbums is assigned, because
            // CheckboxHideAllWithCoverArtChecked adds its filter to that field.
            checkboxHideAllWithCoverArt.IsChecked = true;

            // Version
            Assembly assembly = Assembly.GetExecutingAssembly();
            // The title shows the full four-part assembly version.
            Version version = assembly.GetName().Version;
            this.Title = string.Format("Album Art Organizer {0}", version);
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Placement is restored here rather than in the constructor because a window handle exists
        /// only once the source is initialized, which is before the window is first shown.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            // Any failure, such as settings that were never saved, is swallowed and the window
            // keeps its XAML layout.
            try
            {
                // Set window placement if it previously existed
                Model.WindowPlacement windowPlacement = UI.Properties.Settings.Default.WindowPlacement;

                // length is refilled from the struct's marshalled size and flags are cleared, so
                // stale stored values are not passed on; a stored showCmd of 2 is restored as 1,
                // and any other value is kept.
                windowPlacement.length = Marshal.SizeOf(typeof(Model.WindowPlacement));
                windowPlacement.flags = 0;
                windowPlacement.showCmd = (windowPlacement.showCmd == 2
                                               ? 1
                                               : windowPlacement.showCmd);

                IntPtr hWnd = new System.Windows.Interop.WindowInteropHelper(this).Handle;
                WindowPlacement.SetWindowPlacement(hWnd, ref windowPlacement);

                // This sits inside the same try, so if reading or applying the placement throws,
                // the saved column width is not applied either.
                gridcolumndefinitionLeft.Width = new GridLength(UI.Properties.Settings.Default.GridColumnLeftWidth);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Saves the window placement, the left column width and the chosen scanner plugin, so the
        /// next start restores them in OnSourceInitialized and MainWindow_Loaded.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            Model.WindowPlacement windowPlacement;

            IntPtr hWnd = new System.Windows.Interop.WindowInteropHelper(this).Handle;
            WindowPlacement.GetWindowPlacement(hWnd, out windowPlacement);

            UI.Properties.Settings.Default.WindowPlacement = windowPlacement;
            // The width is truncated to an int; for example, 250.7 becomes 250.
            UI.Properties.Settings.Default.GridColumnLeftWidth = (int)gridcolumndefinitionLeft.Width.Value;
            // Stores the combo box display text, which MainWindow_Loaded assigns back to select
            // the same plugin.
            UI.Properties.Settings.Default.SelectedAlbumScannerPlugin = comboboxAlbumScanner.Text;

            // Without Save the values stay in memory only and are lost at exit.
            UI.Properties.Settings.Default.Save();
        }

        #endregion

        #region Events

        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The MEF imports are set after construction, so the plugin lists are bound here on
            // Loaded.
            comboboxAlbumScanner.ItemsSource = _albumScannerFactories;
            // Assigned after ItemsSource, so the stored text can be matched against the loaded
            // factories.
            comboboxAlbumScanner.Text = UI.Properties.Settings.Default.SelectedAlbumScannerPlugin;
            listboxImageFinderOptionGroups.ItemsSource = _imageFinders;
        }

        private void ButtonSearchClick(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;

            if (button != null)
            {
                // Each button keeps the album it last searched in its own Resources, set below.
                // When that album differs from the one on display, or none is stored yet, earlier
                // results are dropped; otherwise new images are appended to those already found.
                IAlbum previousAlbum = button.TryFindResource("previousAlbum") as IAlbum;
                IImageFinder imageFinder = button.DataContext as IImageFinder;
                IAlbum album = contentcontrol.Content as IAlbum;

                if (album != previousAlbum)
                {
                    _imagesFound.Clear();
                }

                // Nothing starts when no album is selected or the button's DataContext is not a
                // finder, although the results may already have been cleared above.
                if (album != null && imageFinder != null)
                {
                    
                    textblockAlbumScannerStatus.Text = string.Format("Initiating {0} search for cover image for {1} - {2}...", imageFinder.Name, album.Artist.Name, album.Title);
                    ShowProgressBars();

                    // A new worker is created per click; the finder and album travel together as
                    // one tuple through DoWork, ProgressChanged and Result.
                    BackgroundWorker backgroundWorker = new BackgroundWorker();
                    backgroundWorker.DoWork += BackgroundWorkerImageFinderDoWork;
                    backgroundWorker.ProgressChanged += BackgroundWorkerImageFinderProgressChanged;
                    backgroundWorker.RunWorkerCompleted += BackgroundWorkerImageFinderRunWorkerCompleted;
                    backgroundWorker.WorkerReportsProgress = true;
                    backgroundWorker.RunWorkerAsync(new Tuple<IImageFinder, IAlbum>(imageFinder, album));

                    // The album is recorded only once a search actually starts.
                    button.Resources["previousAlbum"] = album;
                }
            }
        }
        
        /// <summary>
        /// Runs on the UI thread after DoWork returns, whatever its outcome, so the progress bars
        /// are always hidden.
        /// </summary>
        private void BackgroundWorkerImageFinderRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            HideProgressBars();

            // Result is set only when the search succeeded. After an exception or missing input
            // the status line says that the search failed.
            Tuple<IImageFinder, IAlbum> data = e.Result as Tuple<IImageFinder, IAlbum>;

            if (data == null)
            {
                textblockAlbumScannerStatus.Text = "Image search failed.";
                return;
            }

            IImageFinder imageFinder = data.Item1;
            IAlbum album = data.Item2;
            
            textblockAlbumScannerStatus.Text = string.Format("{0} image search complete for {1} - {2}.",
                                     imageFinder.Name,
                                     album.Artist.Name,
                                     album.Title);
        }

        /// <summary>
        /// Runs on the UI thread for both the 1 and the 100 reports from DoWork.
        /// </summary>
        private void BackgroundWorkerImageFinderProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            Tuple<IImageFinder, IAlbum> data = e.UserState as Tuple<IImageFinder, IAlbum>;
            
            if (data == null)
            {
                return;
            }
            
            IImageFinder imageFinder = data.Item1;
            IAlbum album = data.Item2;
            
            if (imageFinder != null && album != null)
            {
                // The placeholders are reordered, giving for example "Searching for cover image
                // for Artist - Title on FinderName...".
                textblockAlbumScannerStatus.Text = string.Format("Searching for cover image for {1} - {2} on {0}...",
                                   imageFinder.Name,
                                   album.Artist.Name,
                                   album.Title);
            }
        }

        /// <summary>
        /// Runs on a worker thread; the finder call is the slow step, and everything that touches
        /// the window goes through the Dispatcher.
        /// </summary>
        private void BackgroundWorkerImageFinderDoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker backgroundWorker = sender as BackgroundWorker;

            Tuple<IImageFinder, IAlbum> data = e.Argument as Tuple<IImageFinder, IAlbum>;

            if (backgroundWorker == null || data == null)
            {
                return;
            }

            IImageFinder imageFinder = data.Item1;
            IAlbum album = data.Item2;

            // Reported before the null check, so the status changes even if no search follows.
            backgroundWorker.ReportProgress(1, data);

            if (imageFinder != null && album != null)
            {
                try
                {
                    // An exception here, including one from a null Artist, is caught below and
                    // shown in a message box.
                    IImageFinderResults imageFinderResults = imageFinder.FindImages(album.Artist.Name, album.Title);

                    // Add a method to eventually call
                    Action<IImageFinderResults> action = ifr =>
                                                                 {
                                                                     foreach (IImage image in ifr.Images)
                                                                     {
                                                                         _imagesFound.Add(image);
                                                                     }
                                                                 };
                    // Invoke blocks until the images are added on the UI thread, so the bound
                    // collection is never changed from this thread and Result below is set only
                    // after every image is in the list.
                    this.Dispatcher.Invoke(action, imageFinderResults);

                    // Result stays null when the finder throws, which RunWorkerCompleted reports
                    // as a failure.
                    e.Result = data;
                }
                catch (Exception ex)
                {
                    // The message box is shown through the Dispatcher because this code runs on
                    // the worker thread.
                    this.Dispatcher.Invoke(new Action(() => MessageBox.Show(ex.Message)));
                }
                finally
                {
                    // This report runs on success and failure alike.
                    backgroundWorker.ReportProgress(100, data);
                }
            }
        }

        private void ButtonAlbumScannerClick(object sender, RoutedEventArgs e)
        {
            // With nothing selected the factory is null; DoWork then returns at once and the
            // status reads "Found 0 albums".
            IAlbumScannerFactory albumScannerFactory = comboboxAlbumScanner.SelectedItem as IAlbumScannerFactory;

            // Both lists are emptied before the worker starts, so a rescan never mixes with
            // earlier results.
            _albums.Clear();
            _albumsWithoutCoverArt.Clear();
            textblockAlbumScannerStatus.Text = "Initiating album scanner...";
            ShowProgressBars();

            BackgroundWorker backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += BackgroundWorkerAlbumScannerDoWork;
            backgroundWorker.ProgressChanged += BackgroundWorkerAlbumScannerProgressChanged;
            backgroundWorker.RunWorkerCompleted += BackgroundWorkerAlbumScannerRunWorkerCompleted;
            backgroundWorker.WorkerReportsProgress = true;
            backgroundWorker.RunWorkerAsync(albumScannerFactory);
        }

        /// <summary>
        /// e.Error carries any exception thrown by the factory or GetAlbums inside DoWork; the
        /// count is the number of albums added to _albums through the dispatcher.
        /// </summary>
        private void BackgroundWorkerAlbumScannerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                textblockAlbumScannerStatus.Text = string.Format("An error occurred while scanning albums: '{0}'", e.Error.Message);
            }
            else
            {
                textblockAlbumScannerStatus.Text = String.Format("Album scan complete. Found {0} albums.", _albums.Count);
            }
            HideProgressBars();
        }
        
        /// <summary>
        /// Does nothing; scanner progress is shown through the Dispatcher calls in
        /// BackgroundWorkerAlbumScannerDoWork instead.
        /// </summary>
        private void BackgroundWorkerAlbumScannerProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        private void BackgroundWorkerAlbumScannerDoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker backgroundWorker = sender as BackgroundWorker;
            IAlbumScannerFactory albumScannerFactory = e.Argument as IAlbumScannerFactory;
            
            if (backgroundWorker == null || albumScannerFactory == null)
            {
                return;
            }

            // A fresh scanner is built from the factory's current Options, so options edited in
            // the UI apply to this scan.
            IAlbumScanner albumScanner = albumScannerFactory.CreateAlbumScanner(albumScannerFactory.Options);

            // The scanner may raise this event from the worker thread, so the handler queues the
            // UI work with BeginInvoke, which does not wait and lets the scan continue.
            albumScanner.ReportProgress += (reportProgressSender, reportProgressE) =>
                                               {
                                                   Action<AlbumScannerReportProgressEventArgs> action = progress =>
                                                                                                  {
                                                                                                      string percentageCompleteText = string.Empty;
                                                                                                      string message;
                                                                                                      IAlbum album;

                                                                                                      // PercentageComplete is a fraction; for example,
                                                                                                      // 0.4567 becomes " 45.67% complete". When it is null
                                                                                                      // the suffix is empty.
                                                                                                      if (reportProgressE.PercentageComplete != null)
                                                                                                      {
                                                                                                          percentageCompleteText =
                                                                                                              string.Format(" {0}% complete",
                                                                                                                            Math.Round(
                                                                                                                                reportProgressE.
                                                                                                                                    PercentageComplete.
                                                                                                                                    Value*
                                                                                                                                100, 2));
                                                                                                      }

                                                                                                      if (progress.Album != null)
                                                                                                      {
                                                                                                          album =
                                                                                                              progress.Album;
                                                                                                          message = string.Format("Found {0} - {1}...{2}",
                                                                                                              album.
                                                                                                                  Artist.
                                                                                                                  Name,
                                                                                                              album.Title,
                                                                                                              percentageCompleteText);
                                                                                                          _albums.Add(
                                                                                                              album);

                                                                                                          // Albums that lack a cover also go into
                                                                                                          // _albumsWithoutCoverArt, alongside _albums.
                                                                                                          if (!album.CoverImage.Exists)
                                                                                                          {
                                                                                                              _albumsWithoutCoverArt.Add(album);
                                                                                                          }
                                                                                                      }
                                                                                                      else
                                                                                                      {
                                                                                                          // Reports without an album only update the status
                                                                                                          // line with the percentage.
                                                                                                          message = string.Format("Scanning Windows Media Player library...{0}", percentageCompleteText);
                                                                                                      }

                                                                                                      textblockAlbumScannerStatus.Text = message;
                                                                                                  };

                                                   Dispatcher.BeginInvoke(action, reportProgressE);

                                                   // These reports carry no state and only raise the
                                                   // empty ProgressChanged handler.
                                                   backgroundWorker.ReportProgress(1);
                                                };

            albumScanner.Completed += (completedSender, completedE) => backgroundWorker.ReportProgress(100);

            // GetAlbums runs inside DoWork; RunWorkerCompleted fires once it returns.
            albumScanner.GetAlbums();
        }

        private void HyperlinkSaveImageClick(object sender, RoutedEventArgs e)
        {
            Hyperlink hyperlink = sender as Hyperlink;

            if (hyperlink == null)
            {
                return;
            }

            // The target is the album currently held in contentcontrol, which ButtonLinkAlbumClick
            // sets.
            IAlbum album = contentcontrol.Content as IAlbum;
            IImage image = hyperlink.DataContext as IImage;
            
            if (image != null && album != null)
            {
                ShowProgressBars();

                IAlbumScannerFactory albumScannerFactory = comboboxAlbumScanner.SelectedItem as IAlbumScannerFactory;

                // The album is removed before saving and re-added on success in
                // BackgroundWorkerImageSaverRunWorkerCompleted, so the cover-art filter sees it
                // again with its new cover; after an error it is not re-added.
                _albums.Remove(album);
                _albumsWithoutCoverArt.Remove(album);
                textblockAlbumScannerStatus.Text = string.Format("Initiating image save for album {0} - {1}...", album.Artist.Name, album.Title);
                
                BackgroundWorker backgroundWorker = new BackgroundWorker();
                backgroundWorker.DoWork += BackgroundWorkerImageSaverDoWork;
                backgroundWorker.ProgressChanged += BackgroundWorkerImageSaverProgressChanged;
                backgroundWorker.RunWorkerCompleted += BackgroundWorkerImageSaverRunWorkerCompleted;
                backgroundWorker.WorkerReportsProgress = true;
                // The factory is passed so the worker can build its own scanner, whose
                // ReplaceCoverImage writes the cover.
                backgroundWorker.RunWorkerAsync(new Tuple<IAlbumScannerFactory, IAlbum, IImage>(albumScannerFactory, album, image));
            }
        }
        
        /// <summary>
        /// Runs on the UI thread, so the progress bars are hidden on success and on failure.
        /// </summary>
        private void BackgroundWorkerImageSaverRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                textblockAlbumScannerStatus.Text = string.Format("An error occurred while saving image: '{0}'", e.Error.Message);
            }

            // Result is read only when Error is null, because reading Result after a failed DoWork
            // throws.
            IAlbum album = e.Error == null ? e.Result as IAlbum : null;

            if (album != null)
            {
                // The album is added at the end of _albums, not at its old position.
                _albums.Add(album);

                // If the image didn't refresh and doesn't show correctly, invalidate it here
                contentcontrolCover.Content = null;
                // Setting null first makes the cover control rebuild its content even though the
                // same album object is assigned again.
                contentcontrolCover.Content = album;

                textblockAlbumScannerStatus.Text = string.Format("Saved image for album {0} - {1}.", album.Artist.Name, album.Title);
            }

            HideProgressBars();
        }

        /// <summary>
        /// Only the first report carries the album; the 100 report has no state and leaves the
        /// status unchanged.
        /// </summary>
        private void BackgroundWorkerImageSaverProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Get the argument passed to the saver
            IAlbum album = e.UserState as IAlbum;

            if (album != null)
            {
                textblockAlbumScannerStatus.Text = string.Format("Saving image for album {0} - {1}...", album.Artist.Name, album.Title);
            }
        }

        /// <summary>
        /// Static and free of UI access; all window updates happen in the progress and completion
        /// handlers on the UI thread.
        /// </summary>
        private static void BackgroundWorkerImageSaverDoWork(object sender, DoWorkEventArgs e)
        {
            Tuple<IAlbumScannerFactory, IAlbum, IImage> data = e.Argument as Tuple<IAlbumScannerFactory, IAlbum, IImage>;
            BackgroundWorker backgroundWorker = sender as BackgroundWorker;

            if (data == null || backgroundWorker == null)
            {
                return;
            }

            IAlbumScannerFactory albumScannerFactory = data.Item1;
            IAlbum album = data.Item2;
            IImage image = data.Item3;

            // Report which album is being saved
            backgroundWorker.ReportProgress(1, album);

            // A missing factory, album or image ends the job with a null Result, so the album
            // removed in HyperlinkSaveImageClick is not re-added.
            if (image == null || album == null || albumScannerFactory == null)
            {
                return;
            }

            IAlbumScanner albumScanner = albumScannerFactory.CreateAlbumScanner(albumScannerFactory.Options);

            albumScanner.ReplaceCoverImage(album, image);

            // Pass the album back for dispatching it to the main list
            e.Result = album;

            backgroundWorker.ReportProgress(100);
        }
        
        private void HyperlinkOpenInBrowserClick(object sender, RoutedEventArgs e)
        {
            Hyperlink hyperlink = sender as Hyperlink;

            if (hyperlink == null)
            {
                return;
            }

            IImage image = hyperlink.DataContext as IImage;

            if (image != null)
            {
                // AbsoluteUri is passed to Process.Start, which hands it to the shell to open in
                // its default handler.
                Process.Start(image.FullSizeLocation.AbsoluteUri);
            }
        }

        private FilterEventHandler _collectionViewSourceAlbumsCoverArtFilter;

        /// <summary>
        /// Creates the delegate once and returns the same instance each time, so the checkbox
        /// handlers add and remove one and the same filter.
        /// </summary>
        private FilterEventHandler CollectionViewSourceAlbumsCoverArtFilter
        {
            get
            {
                if (_collectionViewSourceAlbumsCoverArtFilter == null)
                {
                    _collectionViewSourceAlbumsCoverArtFilter = collectionViewSourceAlbums_CoverArtFilter;
                }

                return _collectionViewSourceAlbumsCoverArtFilter;
            }
        }
        
        private void collectionViewSourceAlbums_CoverArtFilter(object sender, FilterEventArgs e)
        {
            IAlbum album = e.Item as IAlbum;

            if (album != null)
            {
                // Only albums without a cover pass; items that are not IAlbum keep the default and
                // are shown.
                e.Accepted = !album.CoverImage.Exists;
            }
        }
        
        private void CheckboxHideAllWithCoverArtChecked(object sender, RoutedEventArgs e)
        {
            _collectionViewSourceAlbums.Filter += CollectionViewSourceAlbumsCoverArtFilter;
        }

        private void CheckboxHideAllWithCoverArtUnchecked(object sender, RoutedEventArgs e)
        {
            _collectionViewSourceAlbums.Filter -= CollectionViewSourceAlbumsCoverArtFilter;
        }

        private void ButtonOptionDirectoryClick(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;

            if (button == null)
            {
                return;
            }

            OptionDirectory optionDirectory = button.DataContext as OptionDirectory;

            if (optionDirectory != null)
            {
                // The dialog starts at the current option value; Value changes only when OK is
                // chosen, and a cancel leaves it as it was.
                System.Windows.Forms.FolderBrowserDialog folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog { SelectedPath = optionDirectory.Value, ShowNewFolderButton = false };
                System.Windows.Forms.DialogResult result = folderBrowserDialog.ShowDialog();

                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    optionDirectory.Value = folderBrowserDialog.SelectedPath;
                }
            }
        }

        private void ButtonLinkAlbumClick(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;

            if (button == null)
            {
                return;
            }

            IAlbum album = button.DataContext as IAlbum;

            if (album != null)
            {
                // Both detail areas and every image finder's CurrentAlbum now refer to this album,
                // which ButtonSearchClick and HyperlinkSaveImageClick read back from
                // contentcontrol.
                contentcontrolCover.Content = album;
                contentcontrol.Content = album;

                foreach (IImageFinder imageFinder in _imageFinders)
                {
                    imageFinder.CurrentAlbum = album;
                }
            }
        }
        
        /// <summary>
        /// Executed handler for the image click command: an album shows its cover image in the
        /// overlay, and a found image shows its full-size image.
        /// </summary>
        private void ImageCoverClick(object sender, ExecutedRoutedEventArgs e)
        {
            System.Windows.Controls.Image image = sender as System.Windows.Controls.Image;

            if (image == null)
            {
                return;
            }

            if (image.DataContext is IAlbum)
            {
                IAlbum albumDataContext = image.DataContext as IAlbum;
                ShowOverlayImage(albumDataContext.CoverImage.Image);
            }
            else if (image.DataContext is IImage)
            {
                IImage imageDataContext = image.DataContext as IImage;
                ShowOverlayImage(imageDataContext.FullSizeImage);
            }
        }

        /// <summary>
        /// Enables the command only for an Image whose Source is a BitmapSource; other senders
        /// leave CanExecute false, and Handled stops the query from routing further.
        /// </summary>
        private void ImageCoverCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            System.Windows.Controls.Image image = sender as System.Windows.Controls.Image;

            if (image != null)
            {
                BitmapSource imageSource = image.Source as BitmapSource;

                if (imageSource != null)
                {
                    e.CanExecute = true;
                }
                else
                {
                    e.CanExecute = false;
                }
            }

            e.Handled = true;
        }

        public static RoutedCommand ImageClickRoutedCommand = new RoutedCommand();

        /// <summary>
        /// Shows the overlay with the image capped at 800 by 800 and blurs the main panel behind
        /// it; ButtonCloseOverlayClick undoes each of these steps.
        /// </summary>
        private void ShowOverlayImage(BitmapImage image)
        {
            borderOverlay.Visibility = Visibility.Visible;
            imageOverlay.Source = image;

            imageOverlay.MaxWidth = 800;
            imageOverlay.MaxHeight = 800;
            dockpanelMain.Effect = new BlurEffect { Radius = 10 };
        }

        /// <summary>
        /// Called when each background job starts; there is no counter, so when jobs overlap, the
        /// first one to finish hides the bar for all of them.
        /// </summary>
        private void ShowProgressBars()
        {
            progressbarAlbumScanner.IsIndeterminate = true;
            progressbarAlbumScanner.Value = 1;
            progressbarAlbumScanner.Opacity = 1;
            TaskbarItemInfo.ProgressState = System.Windows.Shell.TaskbarItemProgressState.Indeterminate;
        }

        private void HideProgressBars()
        {
            progressbarAlbumScanner.IsIndeterminate = false;
            progressbarAlbumScanner.Value = 0;
            // Opacity 0 hides the bar but keeps its layout space, and the taskbar progress is
            // reset to no state.
            progressbarAlbumScanner.Opacity = 0;
            TaskbarItemInfo.ProgressValue = 1;
            TaskbarItemInfo.ProgressState = System.Windows.Shell.TaskbarItemProgressState.None;
        }

        private void ButtonCloseOverlayClick(object sender, RoutedEventArgs e)
        {
            dockpanelMain.Effect = null;
            borderOverlay.Visibility = Visibility.Collapsed;
            imageOverlay.Source = null;
        }
        #endregion
    }
}
