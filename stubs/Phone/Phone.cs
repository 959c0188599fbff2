// Stand-in for the phone's OS: starts App, shows alerts and sheets as text and answers
// them, and is the screen and the finger: it prints the current page and acts on commands.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Phone
{
    public class Phone : IDisposable
    {
        public readonly MainQueue Queue = new MainQueue();
        readonly List<object> colDialogs = new List<object>();
        readonly Queue<string> colAnswers = new Queue<string>();
        readonly StringBuilder sbLog = new StringBuilder();

        public Application App { get; private set; }

        /// <summary>
        /// Does the host's part, then runs new TalleTra.App() on the main queue.
        /// </summary>
        public void Start(bool ios, bool tablet, string url)
        {
            SynchronizationContext.SetSynchronizationContext(Queue);
            var oServices = new PhoneServices(Queue, ios ? Device.iOS : Device.Android, Log);
            Device.PlatformServices = oServices;
            // The OS gives the app its documents folder.
            Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments, Environment.SpecialFolderOption.Create);
            Device.Info = new PhoneServices.PhoneInfo();
            Device.SetIdiom(tablet ? TargetIdiom.Tablet : TargetIdiom.Phone);
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(oServices);
            if (!string.IsNullOrEmpty(url))
            {
                TalleTra.General.Common.gApplicationURL = url.EndsWith("/") ? url : url + "/";
            }
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, args) => Dialog(args, "ALERT " + args.Title + ": " + Norm(args.Message) + " [" + string.Join("/", new[] { args.Accept, args.Cancel }.Where(b => b != null)) + "]"));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, args) => Dialog(args, "SHEET " + args.Title + ": [" + string.Join("/", args.Buttons.Append(args.Cancel).Where(b => !string.IsNullOrEmpty(b))) + "]"));
            App = new TalleTra.App();
            // A new MainPage replaces the whole screen, its modal pages too, as the OS does.
            App.PropertyChanged += (s, e) =>
            {
                while (e.PropertyName == nameof(Application.MainPage) && App.MainPage.Navigation.ModalStack.Count > 0)
                    App.MainPage.Navigation.PopModalAsync(false);
            };
            Idle();
        }

        /// <summary>
        /// The OS closes the app: it no longer gets the app's alerts and sheets.
        /// </summary>
        public void Dispose()
        {
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
        }

        void Dialog(object args, string sText)
        {
            Log(sText);
            colDialogs.Add(args);
            if (colAnswers.Count > 0)
            {
                Answer(colAnswers.Dequeue());
            }
            else if (args is AlertArguments oAlert && oAlert.Accept == null)
            {
                // An alert that has no accept button is closed at once with its cancel button,
                // whereas on a device DisplayAlert stays open until the user taps it.
                Answer(oAlert.Cancel);
            }
        }

        /// <summary>
        /// Answers the oldest open alert or sheet, or keeps the answer for the next one.
        /// </summary>
        public void Answer(string sText)
        {
            if (colDialogs.Count == 0)
            {
                colAnswers.Enqueue(sText);
                return;
            }
            object oDialog = colDialogs[0];
            colDialogs.RemoveAt(0);
            Log("  > " + sText);
            // Any text is taken as the answer: for an alert, text other than the accept button's
            // title, compared case-insensitively, counts as cancel, and a sheet receives the text
            // as given. On a device, only the buttons shown can be chosen.
            if (oDialog is AlertArguments oAlert)
            {
                oAlert.SetResult(string.Equals(sText, oAlert.Accept, StringComparison.OrdinalIgnoreCase));
            }
            else
            {
                ((ActionSheetArguments)oDialog).SetResult(sText);
            }
        }

        void Log(string sText)
        {
            sbLog.AppendLine(sText);
        }

        /// <summary>
        /// Runs queued work until the app is idle: nothing queued and no async work in flight but
        /// what waits for an open alert or sheet.
        /// </summary>
        public void Idle()
        {
            // Work still queued after 30 seconds is left for the next command, a cutoff that a
            // device's main loop does not have.
            DateTime dtDeadline = DateTime.UtcNow.AddSeconds(30);
            DateTime dtQuiet = DateTime.UtcNow;
            while (DateTime.UtcNow < dtDeadline)
            {
                EnablePages();
                if (Queue.TryTake(out Action oWork, 10))
                {
                    try
                    {
                        oWork();
                    }
                    catch (Exception ex)
                    {
                        Log("APP ERROR: " + ex.GetBaseException().Message);
                    }
                    dtQuiet = DateTime.UtcNow;
                }
                else if (Queue.Outstanding <= colDialogs.Count && DateTime.UtcNow - dtQuiet > TimeSpan.FromMilliseconds(60))
                {
                    break;
                }
            }
            EnablePages();
        }

        /// <summary>
        /// Marks every page platform-enabled, as a renderer would when it shows the page.
        /// </summary>
        void EnablePages()
        {
            if (App?.MainPage == null)
            {
                return;
            }
            foreach (Page oPage in Pages(App.MainPage).Concat(App.MainPage.Navigation.ModalStack))
            {
                ((IVisualElementController)oPage).IsPlatformEnabled = true;
            }
            // The pages on screen appear, and those that left it disappear.
            var colShown = Chain().Concat(Menu != null ? new[] { Menu.Master } : new Page[0]).ToList();
            foreach (Page oPage in colOnScreen.Except(colShown).ToList())
                ((IPageController)oPage).SendDisappearing();
            foreach (Page oPage in colShown)
                ((IPageController)oPage).SendAppearing();
            colOnScreen = colShown;
        }

        List<Page> colOnScreen = new List<Page>();

        static IEnumerable<Page> Pages(Page oPage)
        {
            yield return oPage;
            IEnumerable<Page> colChildren = oPage is MasterDetailPage oMaster ? new[] { oMaster.Master, oMaster.Detail }
                : oPage is NavigationPage oNav ? oNav.Navigation.NavigationStack
                : oPage is IPageContainer<Page> || oPage is MultiPage<Page> ? ((IElementController)oPage).LogicalChildren.OfType<Page>()
                : Enumerable.Empty<Page>();
            foreach (Page oChild in colChildren.Where(c => c != null))
            {
                foreach (Page oInner in Pages(oChild))
                {
                    yield return oInner;
                }
            }
        }

        /// <summary>
        /// The page the user sees: the top modal page, else the shown page inside menus, stacks
        /// and tabs.
        /// </summary>
        public Page Current => Chain().Last();

        /// <summary>
        /// The pages from the root to the shown one, whose fields name the views.
        /// </summary>
        IEnumerable<Page> Chain()
        {
            var colModals = App.MainPage.Navigation.ModalStack;
            Page oPage = colModals.Count > 0 ? colModals[colModals.Count - 1] : App.MainPage;
            while (oPage != null)
            {
                yield return oPage;
                oPage = oPage is MasterDetailPage oMaster ? oMaster.Detail
                    : oPage is NavigationPage oNav ? oNav.CurrentPage
                    : oPage is CarouselPage oCarousel ? oCarousel.CurrentPage
                    : oPage is TabbedPage oTabbed ? oTabbed.CurrentPage
                    : null;
            }
        }

        MasterDetailPage Menu => App.MainPage as MasterDetailPage;

        /// <summary>
        /// Runs one command of the phone's console, then runs the app until it is idle.
        /// </summary>
        public string Run(string sLine)
        {
            SynchronizationContext.SetSynchronizationContext(Queue);
            string[] colWords = sLine.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            string sVerb = colWords.Length > 0 ? colWords[0] : "show";
            string sRest = sLine.Trim().Length > sVerb.Length ? sLine.Trim().Substring(sVerb.Length).Trim() : "";
            switch (sVerb)
            {
                case "type":
                    {
                        string sName = colWords.Length > 1 ? colWords[1] : "";
                        string sText = colWords.Length > 2 ? colWords[2] : "";
                        // Text is set in one step, so TextChanged fires once with the whole text
                        // and Completed is not raised, whereas typing on a device raises
                        // TextChanged for each keystroke.
                        VisualElement oView = Named(sName) ?? (sName == "search" ? Visible(Current).OfType<SearchBar>().FirstOrDefault() : null);
                        if (oView is InputView oInput) oInput.Text = sText;
                        else if (oView is SearchBar oSearch) oSearch.Text = sText;
                        else Log("nothing to type in: " + sName);
                        break;
                    }
                case "tap":
                    Tap(sRest);
                    break;
                case "row":
                    {
                        ListView oList = Visible(Current).OfType<ListView>().FirstOrDefault();
                        if (oList != null && int.TryParse(sRest, out int iRow) && iRow >= 0 && iRow < Items(oList).Count)
                            oList.NotifyRowTapped(iRow, null);
                        else Log("no row " + sRest);
                        break;
                    }
                case "pick":
                    {
                        if (Named(colWords.Length > 1 ? colWords[1] : "") is Picker oPicker && colWords.Length > 2 && int.TryParse(colWords[2], out int iIndex))
                            oPicker.SelectedIndex = iIndex;
                        else Log("nothing to pick: " + sRest);
                        break;
                    }
                case "back":
                    Back();
                    break;
                case "answer":
                    Answer(sRest);
                    break;
                case "show":
                    break;
                default:
                    Log("commands: type NAME TEXT | tap NAME-or-TEXT | row N | pick NAME N | back | answer TEXT | show | quit");
                    break;
            }
            Idle();
            return Flush() + Screen();
        }

        public string Flush()
        {
            string sText = sbLog.ToString();
            sbLog.Clear();
            return sText;
        }

        void Back()
        {
            INavigation oNavigation = App.MainPage.Navigation;
            if (oNavigation.ModalStack.Count > 0)
            {
                oNavigation.PopModalAsync();
                return;
            }
            NavigationPage oNav = Chain().OfType<NavigationPage>().LastOrDefault();
            CarouselPage oCarousel = Chain().OfType<CarouselPage>().LastOrDefault();
            if (oNav != null && oNav.Navigation.NavigationStack.Count > 1)
                oNav.PopAsync();
            else if (oCarousel != null && oCarousel.Children.IndexOf(oCarousel.CurrentPage) > 0)
                oCarousel.CurrentPage = oCarousel.Children[oCarousel.Children.IndexOf(oCarousel.CurrentPage) - 1];
            else
                Log("nothing to go back to");
        }

        /// <summary>
        /// The view held in a field of that name by a shown page (x:Name or a page built in code).
        /// </summary>
        public VisualElement Named(string sName)
        {
            foreach (Page oPage in Chain().Reverse().Concat(Menu != null ? new[] { Menu.Master } : new Page[0]))
            {
                FieldInfo oField = oPage.GetType().GetField(sName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (oField?.GetValue(oPage) is VisualElement oView)
                    return oView;
            }
            return null;
        }

        void Tap(string sTarget)
        {
            foreach (Page oPage in Chain().Reverse())
            {
                ToolbarItem oItem = oPage.ToolbarItems.FirstOrDefault(t => Same(t.Text, sTarget));
                if (oItem != null)
                {
                    ((IMenuItemController)oItem).Activate();
                    return;
                }
            }
            VisualElement oView = Named(sTarget);
            if (oView == null || !IsShown(oView))
            {
                oView = Visible(Current).FirstOrDefault(v => (v is Button b && Same(b.Text, sTarget)) || (v is Label l && Same(l.Text, sTarget) && Tappable(l) != null));
            }
            if (oView is Button oButton)
            {
                if (Enabled(oButton)) ((IButtonController)oButton).SendClicked();
                else Log("disabled: " + sTarget);
                return;
            }
            View oTappable = oView == null ? null : Tappable(oView);
            if (oTappable != null)
            {
                if (!Enabled(oTappable))
                {
                    Log("disabled: " + sTarget);
                    return;
                }
                // Every tap recognizer on the view fires once, whatever its NumberOfTapsRequired,
                // whereas a device fires only the recognizers whose tap count was met.
                foreach (TapGestureRecognizer oTap in oTappable.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                    oTap.SendTapped(oTappable);
                return;
            }
            foreach (ListView oList in Visible(Current).Concat(Menu != null ? Visible(Menu.Master) : new VisualElement[0]).OfType<ListView>())
            {
                var colItems = Items(oList);
                int iRow = Enumerable.Range(0, colItems.Count).FirstOrDefault(i => Texts(Cell(oList, colItems[i])).Any(t => Same(t, sTarget)), -1);
                if (iRow >= 0)
                {
                    oList.NotifyRowTapped(iRow, null);
                    return;
                }
            }
            MultiPage<Page> oTabs = Chain().OfType<MultiPage<Page>>().LastOrDefault();
            Page oTab = oTabs?.Children.FirstOrDefault(p => Same(p.Title, sTarget));
            if (oTab != null)
            {
                oTabs.CurrentPage = oTab;
                return;
            }
            Log("nothing to tap: " + sTarget);
        }

        static bool Same(string sA, string sB) => sA != null && string.Equals(Norm(sA), Norm(sB), StringComparison.OrdinalIgnoreCase);

        static string Norm(string sText) => string.Join(" ", (sText ?? "").Split((char[])null, StringSplitOptions.RemoveEmptyEntries));

        static View Tappable(Element oElement)
        {
            for (Element e = oElement; e != null && !(e is Page); e = e.Parent)
            {
                if (e is View v && v.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
                    return v;
            }
            return null;
        }

        static bool Enabled(VisualElement oView)
        {
            for (Element e = oView; e != null; e = e.Parent)
            {
                if (e is VisualElement v && !v.IsEnabled)
                    return false;
            }
            return true;
        }

        bool IsShown(VisualElement oView) => Visible(Current).Contains(oView) || (Menu != null && Visible(Menu.Master).Contains(oView));

        /// <summary>
        /// The visible views of a page, parents before children.
        /// </summary>
        public static IEnumerable<VisualElement> Visible(Element oRoot)
        {
            foreach (Element oChild in ((IElementController)oRoot).LogicalChildren)
            {
                if (oChild is VisualElement v && !v.IsVisible) continue;
                if (oChild is Page) continue;
                if (oChild is VisualElement oVisual) yield return oVisual;
                if (oChild is ListView) continue;
                foreach (VisualElement oInner in Visible(oChild)) yield return oInner;
            }
        }

        static List<object> Items(ListView oList) => oList.ItemsSource?.Cast<object>().ToList() ?? new List<object>();

        static Cell Cell(ListView oList, object oItem)
        {
            DataTemplate oTemplate = oList.ItemTemplate is DataTemplateSelector oSelector ? oSelector.SelectTemplate(oItem, oList) : oList.ItemTemplate;
            Cell oCell = oTemplate?.CreateContent() as Cell ?? new TextCell { Text = oItem?.ToString() };
            oCell.BindingContext = oItem;
            return oCell;
        }

        static IEnumerable<string> Texts(Element oElement)
        {
            if (oElement is TextCell oText) return new[] { oText.Text };
            Element oRoot = oElement is ViewCell oViewCell ? oViewCell.View : oElement;
            return new[] { oRoot }.Concat(Visible(oRoot)).OfType<Label>().Select(l => Norm(l.Text)).Where(t => t.Length > 0);
        }

        /// <summary>
        /// The screen as text: the page's title and tabs, then its visible views.
        /// </summary>
        public string Screen()
        {
            var sb = new StringBuilder();
            Page oPage = Current;
            sb.AppendLine("== " + string.Join(" > ", Chain().Where(p => p.GetType().Namespace == "TalleTra").Select(p => p.GetType().Name)) + (string.IsNullOrEmpty(oPage.Title) ? "" : " \"" + oPage.Title + "\"") + " ==");
            MultiPage<Page> oTabs = Chain().OfType<MultiPage<Page>>().LastOrDefault();
            if (oTabs is TabbedPage) sb.AppendLine("tabs: " + string.Join(" | ", oTabs.Children.Select(p => p == oTabs.CurrentPage ? "*" + p.Title : p.Title)));
            var colToolbar = Chain().SelectMany(p => p.ToolbarItems).Where(t => !string.IsNullOrEmpty(t.Text)).Select(t => "[" + t.Text + "]").ToList();
            if (colToolbar.Count > 0) sb.AppendLine("toolbar: " + string.Join(" ", colToolbar));
            if (Menu != null) sb.AppendLine("menu: " + string.Join(" | ", Visible(Menu.Master).OfType<ListView>().SelectMany(l => Items(l).SelectMany(i => Texts(Cell(l, i))))));
            foreach (VisualElement oView in Visible(oPage))
            {
                string sLine = Describe(oView);
                if (sLine != null) sb.AppendLine("  " + sLine);
                if (oView is ListView oList)
                {
                    var colItems = Items(oList);
                    for (int i = 0; i < colItems.Count; i++)
                        sb.AppendLine("  row " + i + ": " + string.Join(" ", Texts(Cell(oList, colItems[i]))));
                }
            }
            return sb.ToString();
        }

        string Describe(VisualElement oView)
        {
            switch (oView)
            {
                case Label l: return string.IsNullOrWhiteSpace(l.Text) ? null : Norm(l.Text);
                case Button b: return "[" + b.Text + "]" + (Enabled(b) ? "" : " (disabled)");
                case Entry e: return "[entry " + FieldName(e) + ": " + (e.IsPassword && !string.IsNullOrEmpty(e.Text) ? "***" : e.Text) + "]";
                case Editor ed: return "[editor " + FieldName(ed) + ": " + ed.Text + "]";
                case SearchBar s: return "[search: " + s.Text + "]";
                case Picker p: return "[picker " + FieldName(p) + ": " + (p.SelectedIndex >= 0 ? p.Items[p.SelectedIndex] : p.Title) + " of " + string.Join(", ", p.Items) + "]";
                case ZXing.Net.Mobile.Forms.ZXingBarcodeImageView z: return "[QR " + z.BarcodeValue + "]";
                case TalleTra.CustomWebView w: return "[web " + w.Uri + "]";
                case ActivityIndicator a: return a.IsRunning ? "(loading)" : null;
                case Image i when i.Source is FileImageSource f: return "(" + f.File + ")";
                case Image i when i.Source != null: return "(picture)";
                default: return null;
            }
        }

        string FieldName(VisualElement oView)
        {
            foreach (Page oPage in Chain())
            {
                FieldInfo oField = oPage.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(f => f.GetValue(oPage) == oView);
                if (oField != null) return oField.Name;
            }
            return "";
        }
    }
}
