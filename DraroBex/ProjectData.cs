namespace DraroBex
{
    /// <summary>
    /// One project variable: its type code as text (0 Строка, 1 Число, 2 Файл, 3 Куки, 4 Список,
    /// 5 Коллекция), its name and its value. Grids bind type, key and value; combos show key and
    /// select by value.
    /// </summary>
    public class ProjectData
    {
        public ProjectData(string type, string key, string value)
        {
            this.type = type;
            this.key = key;
            this.value = value;
        }

        public string type { get; set; }
        public string key { get; set; }
        public string value { get; set; }
    }
}
