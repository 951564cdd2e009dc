/*
 * Pairs a display name with an integer value for list controls; ToString returns only the name, so
 * that is what gets shown.
 */
namespace ZallaZa
{
    class ClassComboBox
    {
    }

    class ComboBoxItem
    {             
        public string Name = null;     
        public int Value = 0;     
        public ComboBoxItem(string Name, int Value)     
        {           
        this.Name = Name;           
            this.Value = Value;     
        }       
        
        public override string ToString()
        {         
            return Name;    
        }
    }
}
