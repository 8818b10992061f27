/// <summary>
/// An entry of GameController.myCardList.
/// </summary>
public class BetCard {
}
