/*
 * Checks the modal dialogs and the localization build. QuestionAndMessage opens Quest and Message
 * directly on UI.instance, answers them with tap commands, and checks the callbacks and which
 * screens can be found afterwards. Localization rebuilds the enum sources from a copy of
 * Translation.txt in a temporary data folder and compares them with the originals. It then checks
 * label and container text in the default language and in English.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class DialogTests : GameTest
{
	[Fact]
	public void QuestionAndMessage()
	{
		ToMenu();
		var answers = new List<bool>();
		UI.instance.Quest("T", "Q?", answers.Add);
		string q = Show();
		Assert.Contains("label title: T", q);
		Assert.Contains("label text: Q?", q);
		Run("tap quest Yes");
		UI.instance.Quest("T", "Q?", answers.Add);
		Run("tap quest No");
		Assert.Equal(new[] { true, false }, answers);
		// After a plain Quest is answered, the menu can be found again.
		Assert.NotNull(Commands.Find("menu"));
		// With the fourth argument true, the quest can still be found after Yes.
		UI.instance.Quest("T", "Q?", answers.Add, true);
		Run("tap quest Yes");
		Assert.NotNull(Commands.Find("quest"));
		Run("tap quest No");
		int ok = 0;
		UI.instance.Message("M", "Hi", () => ok++);
		Assert.Contains("label text: Hi", Show());
		// While a message is open the menu can't be found. Ok calls the callback once and brings
		// the menu back.
		Assert.Null(Commands.Find("menu"));
		Run("tap message Ok");
		Assert.Equal(1, ok);
		Assert.Null(Commands.Find("message"));
		Assert.NotNull(Commands.Find("menu"));
	}

	[Fact]
	public void Localization()
	{
		string src = Application.dataPath, dir = Path.Combine(SaveDir, "data"), enums = "Localization/Source/Enums/";
		Directory.CreateDirectory(Path.Combine(dir, enums));
		Directory.CreateDirectory(Path.Combine(dir, "Resources"));
		File.Copy(Path.Combine(src, "Resources/Translation.txt"), Path.Combine(dir, "Resources/Translation.txt"));
		// With dataPath at the temporary folder, the editor's Build writes its files there. They
		// are then compared with the ones under the saved source path.
		Application.dataPath = dir;
		Run("add editor LocalizatorEditor", "tap editor Build");
		foreach (string f in new[] { "LocalizatorLanguages.cs", "LocalizatorStrings.cs" })
			Assert.Equal(File.ReadAllText(Path.Combine(src, enums + f)), File.ReadAllText(Path.Combine(dir, enums + f)));

		Assert.Equal("挪威", Localizator.Get("Norway"));
		Assert.Throws<KeyNotFoundException>(() => Localizator.Get("NoSuchKey"));
		GameObject obj = new GameObject("l");
		// The object stays inactive until both string names are set, and the texts are read only
		// after activation.
		obj.SetActive(false);
		UILabel label = obj.AddComponent<UILabel>();
		obj.AddComponent<LocalizatorMultilanguageLabel>().LocalizatorStringsName = "Locked";
		var box = obj.AddComponent<LocalizatorMultilanguageContainer>();
		box.Items = new[] { new LocalizatorMultilanguageContainerItem { LocalizatorStringsName = "Done" } };
		obj.SetActive(true);
		Assert.Equal("未解锁", label.text);
		Assert.Equal("完成", box.Get(0));
		// An index past the container's items gives an empty string.
		Assert.Equal("", box.Get(1));
		// The private static translation table is fetched by reflection so one English entry can
		// be blanked.
		var table = (Dictionary<LocalizatorLanguages, Dictionary<string, string>>)typeof(Localizator)
			.GetField("translations", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		try
		{
			Localizator.ChangeLanguage(LocalizatorLanguages.EN);
			Assert.Equal("Locked", label.text);
			Assert.Equal("Done", box.Get(0));
			// The entry is keyed as done in lowercase. With it blank, Get gives the
			// default-language text instead.
			table[LocalizatorLanguages.EN]["done"] = "";
			Assert.Equal("完成", box.Get(0));
		}
		finally
		{
			// The table and the current language are static, so both are restored here even when
			// an assertion fails.
			table[LocalizatorLanguages.EN]["done"] = "Done";
			Localizator.ChangeLanguage(LocalizatorLanguages.CH);
		}
	}
}
