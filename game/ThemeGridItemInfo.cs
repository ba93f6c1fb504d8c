/// <summary>
/// Holds one row of the theme word grid: the word, its difficulty label and the reverse and
/// compulsory flags. ToString joins the four with underscores, for example "TEST_1_True_False".
/// </summary>
public class ThemeGridItemInfo
{
    public string word;
    public string difficulty;
    public bool isReverse;
    public bool isCompulsory;

    public ThemeGridItemInfo(string _word, string _difficulty, bool _isReverse, bool _isCompulsory)
    {
        this.word = _word;
        this.difficulty = _difficulty;
        this.isReverse = _isReverse;
        this.isCompulsory = _isCompulsory;
    }

    public override string ToString()
    {
        return string.Format("{0}_{1}_{2}_{3}", word, difficulty, isReverse, isCompulsory);
    }
}
