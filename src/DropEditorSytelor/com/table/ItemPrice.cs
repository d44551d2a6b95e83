/*
 * Plain record of one item's price and quantity figures.
 */
namespace DropEditorSytelor.com.table
{
    public class ItemPrice
    {
        public int price;
        public int buyingQuantity;
        public int selling;
        public int sellingQuantity;
    }
}
