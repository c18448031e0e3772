/// <summary>
/// Serializable profile header with a name, a difficulty and the creation date split into day,
/// month and year.
/// </summary>
[System.Serializable]
public class ProfileData
{
    private int day;
    private int month;
    private int year;
    private string name;
    private string difficulty;

    public int MyDay { get => day; set => day = value; }
    public int MyMonth { get => month; set => month = value; }
    public int MyYear { get => year; set => year = value; }
    public string MyName { get => name; set => name = value; }
    public string MyDifficulty { get => difficulty; set => difficulty = value; }

    public ProfileData()
    {
        this.day = System.DateTime.Now.Day;
        this.month = System.DateTime.Now.Month;
        this.year = System.DateTime.Now.Year;
        // Every new profile gets the same default name. Difficulty stays null until SetDifficulty
        // is called.
        this.name = "Partida";
    }

    public void SetDifficulty(string dif)
    {
        this.difficulty = dif;
    }
}
