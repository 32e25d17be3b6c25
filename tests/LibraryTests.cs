// SyreRio.Extensions' jobs (7-15), through the one instance that holds all extensions.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using SyreRio.Extensions;
using SyreRio.Extensions.BaseClass;
using SyreRio.Extensions.Enums;
using SyreRio.Extensions.Extensions;
using SyreRio.Extensions.Interface;
using SyreRio.Extensions.Models;
using Xamarin.Forms;
using Xunit;

/// <summary>
/// The field reads Instance when each test object is made, and InitializerGivesTheOneInstance
/// checks that both initializers leave that same object in place.
/// </summary>
public class LibraryTests
{
    readonly SyreRioExtensions extensions = SyreRioExtensions.Instance;

    public class Person
    {
        public string Name { get; set; }
        public int Age { get; set; }
    }

    public class PersonCopy
    {
        public string Name { get; set; }
        public string City { get; set; } = "Kraków";
    }

    /// <summary>
    /// Age is a string and NameLength is get-only, so a copy from Person skips Age, and a copy
    /// between cards skips NameLength.
    /// </summary>
    public class PersonCard
    {
        public string Name { get; set; }
        public string Age { get; set; }
        public int NameLength => Name.Length;
    }

    [Fact]
    public async Task InitializerGivesTheOneInstance()
    {
        SyreRioExtensions.Initializer();
        Assert.True(await SyreRioExtensions.InitializerAsync());
        Assert.Same(extensions, SyreRioExtensions.Instance);
    }

    [Fact]
    public void CopyByPropertyKeepsTheOthersAndCopyByJsonMakesANewObject()
    {
        var byProperty = new PersonCopy();
        extensions.CopyClass.CopyObject(new Person { Name = "Ala", Age = 30 }, ref byProperty, CopyObjectMethod.Property);
        // Property copy sets only properties the source has: Name comes from Person, and City
        // keeps its initial value because Person has no City.
        Assert.Equal(("Ala", "Kraków"), (byProperty.Name, byProperty.City));

        var byJson = new Person();
        var source = new Person { Name = "Ola", Age = 41 };
        extensions.CopyClass.CopyObject(source, ref byJson, CopyObjectMethod.Json);
        Assert.Equal(("Ola", 41), (byJson.Name, byJson.Age));
        // Json goes through serialized text, so byJson is a new object, never the source itself.
        Assert.NotSame(source, byJson);

        // A property of another type or a get-only one is left, and the rest is still copied.
        var card = new PersonCard { Age = "trzydzieści" };
        extensions.CopyClass.CopyObject(new Person { Name = "Ala", Age = 30 }, ref card, CopyObjectMethod.Property);
        var copy = new PersonCard();
        // The first copy left Age at its string and set Name; this one copies both strings and
        // skips NameLength.
        extensions.CopyClass.CopyObject(card, ref copy, CopyObjectMethod.Property);
        Assert.Equal(("Ala", "trzydzieści"), (copy.Name, copy.Age));
    }

    [Fact]
    public void CryptographyGivesLongTextsBackAndRefusesAnEmptyPassPhraseOrSalt()
    {
        extensions.CryptographySimple.Init("pass phrase", "salt value");
        // 3089 characters, each picked by i % 26 from a to z, so the text repeats the alphabet.
        var text = string.Concat(Enumerable.Range(0, 3089).Select(i => (char)('a' + i % 26)));
        var secret = extensions.CryptographySimple.Encrypt(text);
        Assert.NotEqual(text, secret);
        Assert.Equal(text, extensions.CryptographySimple.Decrypt(secret));

        // Assert.Throws needs the exact Exception type, not a subclass: whitespace as a pass
        // phrase and an empty salt are both refused that way.
        Assert.Throws<Exception>(() => new CryptographySimpleExtension().Init(" ", "salt"));
        Assert.Throws<Exception>(() => new CryptographySimpleExtension().Init("pass", ""));
    }

    [Fact]
    public void EncryptRefusesTheDefaultKeyBeforeInit()
    {
        var used = new CryptographySimpleExtension();
        // A fresh extension refuses to encrypt until Init has set its key.
        Assert.Throws<Exception>(() => used.Encrypt("tekst"));
        used.Init("pass", "salt");
        Assert.Equal("tekst", used.Decrypt(used.Encrypt("tekst")));
    }

    [Fact]
    public void ZipGivesStringsAndBytesBack()
    {
        var text = string.Concat(Enumerable.Repeat("Zente Vik ", 100));
        var zipped = extensions.ZipCompression.Zip(text);
        // The text is the same ten characters repeated 100 times, so GZip must make it shorter.
        Assert.True(zipped.Length < text.Length);
        // The string Unzip takes Base64, so the raw bytes from Zip are encoded first.
        Assert.Equal(text, extensions.ZipCompression.Unzip(Convert.ToBase64String(zipped)));

        var bytes = Encoding.UTF8.GetBytes(text);
        Assert.Equal(bytes, extensions.ZipCompression.Unzip(extensions.ZipCompression.Zip(bytes)));
    }

    [Fact]
    public void SerializerGivesTheValueBackAndRefusesOtherText()
    {
        var text = extensions.BinarySerializer.SerializeToString(new Person { Name = "Ala", Age = 30 });
        var back = extensions.BinarySerializer.DeserializeFromString<Person>(text);
        Assert.Equal(("Ala", 30), (back.Name, back.Age));
        // Text that is not Base64 must come out as the plain Exception type.
        Assert.Throws<Exception>(() => extensions.BinarySerializer.DeserializeFromString<Person>("not base64!"));
    }

    [Fact]
    public void NumericConvertsEachTypeAndFallsBackToZero()
    {
        var numeric = extensions.Numeric;
        Assert.Equal(-7, numeric.ConvertToInt("-7"));
        Assert.Equal((short)-7, numeric.ConvertToShort("-7"));
        Assert.Equal(9000000000L, numeric.ConvertToLong("9000000000"));
        Assert.Equal(4000000000u, numeric.ConvertToUInt32("4000000000"));
        Assert.Equal((ushort)65535, numeric.ConvertToUInt16("65535"));
        Assert.Equal(18000000000000000000ul, numeric.ConvertToULong("18000000000000000000"));
        Assert.Equal((byte)255, numeric.ConvertToByte("255"));
        Assert.Equal((sbyte)-128, numeric.ConvertToSByte("-128"));
        Assert.Equal(12m, numeric.ConvertToDecimal("12"));
        Assert.Equal(3d, numeric.ConvertToDouble("3"));
        Assert.Equal(3f, numeric.ConvertToFloat("3"));

        // Out-of-range (256 for a byte), non-numeric, negative-for-unsigned and null input all
        // give 0 instead of throwing.
        Assert.Equal((byte)0, numeric.ConvertToByte("256"));
        Assert.Equal(0, numeric.ConvertToInt32("siedem"));
        Assert.Equal(0ul, numeric.ConvertToUInt64("-1"));
        Assert.Equal(0d, numeric.ConvertToDouble(null));
    }

    [Fact]
    public async Task CmdRunsACommandAndKillsAProcessByItsImageName()
    {
        Assert.Equal("hello", (await extensions.WindowsCMD.ExecuteCommand("echo hello")).Trim());

        // A name made unique by the test process's id keeps the kill from hitting any other
        // process, and a copy of sleep under that name gives a process to find by it.
        var name = "zvsleep" + Environment.ProcessId;
        var image = Path.Combine(Path.GetTempPath(), name);
        File.Copy("/bin/sleep", image, true);
        using var process = Process.Start(image, "60");
        try
        {
            // True means a process with that name was found and killed, and it must then exit
            // within 5 seconds.
            Assert.True(await extensions.WindowsCMD.KillProces(name));
            Assert.True(process.WaitForExit(5000));
        }
        finally
        {
            // Kills the copy if it survived and deletes the file either way.
            if (!process.HasExited) process.Kill();
            File.Delete(image);
        }

        // Once the process is gone, the name matches nothing and gives false; a name holding a
        // shell '&' gives false as well.
        Assert.False(await extensions.WindowsCMD.KillProces(name));
        Assert.False(await extensions.WindowsCMD.KillProces("sleep & echo"));
    }

    [Fact]
    public void SortOrdersTheCollectionInPlaceAndContainsTakesTheComparison()
    {
        var collection = new ObservableCollection<string> { "c", "a", "b" };
        // The collection itself is reordered by the given comparison; the second case checks that
        // duplicate zeros both stay in it.
        collection.Sort(string.CompareOrdinal);
        Assert.Equal(new[] { "a", "b", "c" }, collection);
        var duplicates = new ObservableCollection<int> { 3, 0, 1, 0, 2 };
        duplicates.Sort((x, y) => x.CompareTo(y));
        Assert.Equal(new[] { 0, 0, 1, 2, 3 }, duplicates);

        // Case-insensitive comparison finds vik in Vik, and ordinal comparison does not.
        Assert.True("Zente Vik".Contains("vik", StringComparison.OrdinalIgnoreCase));
        Assert.False("Zente Vik".Contains("vik", StringComparison.Ordinal));
    }

    /// <summary>
    /// SetProperty from BaseViewModel stores the value and raises PropertyChanged with the
    /// property's name.
    /// </summary>
    public class ViewModel : BaseViewModel, IViewModel
    {
        string name;
        public string Name { get => name; set => SetProperty(ref name, value); }
    }

    /// <summary>
    /// The type arguments give the view model and the root layout that the base page creates.
    /// </summary>
    class Page : BaseViewContentPage<ViewModel, StackLayout> { }

    class TabbedPage : BaseViewTabbedPage<ViewModel> { }

    class Cell : BaseViewViewCell<Label> { }

    [Fact]
    public void ViewModelNotifiesOnlyWhenAValueChanges()
    {
        var model = new ViewModel();
        var changed = 0;
        // Any other property's event would add 100, so a total of 1 means exactly one Name event
        // and none for the repeated value.
        model.PropertyChanged += (sender, e) => changed += e.PropertyName == nameof(ViewModel.Name) ? 1 : 100;
        model.Name = "Ala";
        model.Name = "Ala";
        Assert.Equal(1, changed);
    }

    [Fact]
    public void BaseViewsCreateTheirViewModelAndLayout()
    {
        // The Phone is built only to install the platform services and statics that Xamarin.Forms
        // elements need; its output is discarded.
        new Phone(TextWriter.Null);
        var page = new Page();
        Assert.Same(page.ViewModel, page.BindingContext);
        Assert.Same(page.BaseLayout, page.Content);

        var cell = new Cell();
        Assert.Same(cell.BaseLayout, cell.View);

        var item = new ContentViewItemModel<ViewModel>();
        Assert.Same(item.ViewModel, item.BindingContext);
        Assert.Same(item.BaseLayout, item.Content);
    }

    [Fact]
    public void TabbedPageInsertsPagesByIndexShowsTheChosenOneAndKeepsItemsAroundThem()
    {
        new Phone(TextWriter.Null);
        var page = new TabbedPage();
        var pages = new[] { "A", "B", "C" }.Select(name => new ContentViewItemModel<ViewModel> { Name = name }).ToArray();
        page.AddPage(pages[0]);
        page.AddPage(pages[1]);
        pages[2].Index = 1;
        // pages[2] carries Index 1, so it goes between A and B, giving A, C, B.
        page.AddPage(pages[2]);
        Assert.Equal(new object[] { pages[0], pages[2], pages[1] }, page.Pages);
        var buttons = page.BaseLayoutPageButtons.Children.Cast<Button>().ToArray();
        Assert.Equal(new[] { "A", "C", "B" }, buttons.Select(button => button.Text));
        // Adding pages shows none of them yet.
        Assert.Empty(page.BaseLayoutPageValue.Children);

        // Choosing C and then B leaves only B in the value layout, so each choice replaces the
        // page shown.
        buttons[1].Command.Execute(null);
        buttons[2].Command.Execute(null);
        Assert.Equal(new View[] { pages[1] }, page.BaseLayoutPageValue.Children);

        var before = new Label();
        var after = new Label();
        page.AddItemToBaseLayoutBeforePage(before);
        page.AddItemToBaseLayoutAfterPage(after);
        // Items go into the before and after layouts, and the base layout keeps just its three
        // sections in order.
        Assert.Equal(new View[] { page.BaseLayoutBeforePages, page.BaseLayoutPage, page.BaseLayoutAfterPages }, page.BaseLayout.Children);
        Assert.Same(before, page.BaseLayoutBeforePages.Children.Single());
        Assert.Same(after, page.BaseLayoutAfterPages.Children.Single());
    }
}
