namespace DraroBex
{
    /// <summary>A client of the project, one row of dataGridUsers.</summary>
    public class Клиент
    {
        public string логин { get; set; }
    }
}
