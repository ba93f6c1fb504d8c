/// <summary>
/// One word-list entry: an upper-cased word with an id or a frequency rank and value, plus helpers
/// that turn it into database column values and test whether the game can use it. db_cols and
/// db_values list the same four fields in the same order (rank, word, frequency, length), so they
/// must change together; id is not among them.
/// </summary>
public class WordStruct {
    public static string[] db_cols = new string[]{WordStruct.db_field_rank, WordStruct.db_field_word, WordStruct.db_field_frequency, WordStruct.db_field_length};

    public const string db_field_id = "id";
    public const string db_field_word = "word";
    public const string db_field_frequency = "frequency";
    public const string db_field_rank = "rank";
    public const string db_field_length = "length";

    public int id;
    public string word = string.Empty;
    public int frequency_rank;
    public float frequency_value;

    public WordStruct (string word, int id) {
        // Both constructors upper-case the word with the current culture, and a null word throws.
        this.word = word.ToUpper ();
        this.id = id;
    }

    public WordStruct (string word, int rank, float frequency) {
        this.word = word.ToUpper ();
        this.frequency_rank = rank;
        this.frequency_value = frequency;
    }

    public string[] db_values {
        get {
            // Wraps the word in single quotes and doubles inner ones for SQL, e.g. DON'T becomes
            // 'DON''T'. The frequency is written with a dot whatever the culture.
            return new string[]{ frequency_rank.ToString (), "'" + word.Replace ("'", "''") + "'", frequency_value.ToString (System.Globalization.CultureInfo.InvariantCulture), word_length.ToString () };
        }
    }

    public int word_length {
        get {
            return this.word.Length;
        }
    }

    // 词库中的结构体经过处理才是游戏内可用的
    public bool isEffectInGame {
        get {
            // Requires 2 to 10 characters, all plain A to Z after upper-casing, so IT'S, digits or
            // accented letters fail.
            if (this.word_length < 2 || this.word_length > 10)
                return false;

            for (int i = 0; i < this.word_length; ++i) {
                if (this.word [i] < 'A' || this.word [i] > 'Z')
                    return false;
            }

            return true;
        }
    }

    public string ToConsoleString () {
        return word + "  " + frequency_rank + "  " + frequency_value;
    }
}
