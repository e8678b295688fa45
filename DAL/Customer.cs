namespace DAL
{
  /// <summary>
  /// Holds one customer row: its number and name.
  /// </summary>
  public  class Customer
    {
        public int ID { get; set; }
        public string Name { get; set; }
    
    }
}
