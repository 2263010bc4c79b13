/*
 * Checks the core helpers: the Util cipher round-trips text and decrypts anything it did not make
 * to empty, the weighted pick keeps its rates, a table loads its rows, and a language change
 * reaches both LangPack.Get and a label already shown.
 */
using UnityEngine;
using Xunit;

public class CoreTests : GameTest
{
    [Fact]
    public void CipherRoundTripsAndForeignTextDecryptsEmpty()
    {
        string json = "{\"gold\":2000,\"name\":\"사무라이\"}";
        string saved = Util.Encrypt(json);
        Assert.NotEqual(json, saved);
        Assert.Equal(json, Util.Decrypt(saved));
        Assert.Equal(string.Empty, Util.Decrypt("2000"));
        Assert.Equal(string.Empty, Util.Decrypt(json));
        // A real ciphertext with its first four characters cut off must also decrypt to empty,
        // like plain text.
        Assert.Equal(string.Empty, Util.Decrypt(Util.Encrypt(json).Substring(4)));
    }

    [Fact]
    public void WeightedPickFollowsItsRates()
    {
        Random.InitState(7);
        int[] counts = new int[3];
        for (int i = 0; i < 6000; i++)
            counts[Util.Random(new float[] { 0.1f, 0.2f, 0f })]++;
        Assert.Equal(0, counts[2]);
        Assert.InRange(counts[1] / (float)counts[0], 1.8f, 2.2f);
    }

    [Fact]
    public void TableLoadsItsRowsFromItsFile()
    {
        new PotionTable().loadDatas();
        Assert.Equal(new[] { 1, 2, 3 }, PotionTable.Datas.ConvertAll(p => p.id).ToArray());
        Assert.NotNull(PotionTable.GetData(2));
        Assert.Null(PotionTable.GetData(99));
    }

    [Fact]
    public void LanguageChangeReachesGetAndLiveViews()
    {
        Login();
        var button = Make<PotionButtonUI>();
        button.m_nameLabel = Make<UILabel>();
        button.Init(PotionManager.Instance.GetPotion(1));
        string english = LangPack.Get("Potion1Name");
        Assert.Equal(english, button.m_nameLabel.text);

        // The button is not set up again, so its label only changes if the language change updates
        // views that are already showing.
        LangPack.ChangeLangType(LangPack.LangType.KOR);

        Assert.Equal(LangPack.LangType.KOR, LangPack.langType);
        Assert.NotEqual(english, LangPack.Get("Potion1Name"));
        Assert.Equal(LangPack.Get("Potion1Name"), button.m_nameLabel.text);
    }
}
