/*
 * Holds the sprites, names and count for one conversion of an input item into an output item shown
 * in a recipe list.
 */
using UnityEngine;


namespace Velnotia.UI
{
    public class RecipeItem
    {
        public Sprite inputSprite;
        public Sprite outputSprite;
        public string inputName;
        public string outputName;
        public int amount;

        public RecipeItem( string inputName, string outputName, Sprite inputSprite, Sprite outputSprite, int amount)
        {
            this.inputName = inputName;
            this.outputName = outputName;
            this.inputSprite = inputSprite;
            this.outputSprite = outputSprite;
            this.amount = amount;
        }

        public override string ToString()
        {
            // With amount 3, inputName "Wood" and outputName "Plank" this gives "3x Wood ->
            // Plank".
            return amount + "x " + inputName + " -> " + outputName;
        }
    }
}
