// The +N ball pickup of PASS THE LINE: the same pickup as DIP DOP's.
public class LineVsBlocksBallView : DipDopBallView
{
}
