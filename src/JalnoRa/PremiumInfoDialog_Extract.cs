namespace JalnoRa
{
    /// <summary>
    /// PremiumInfoDialog before an extraction: the same window, buttons and m_IntStatus.
    /// </summary>
    public class PremiumInfoDialog_Extract : PremiumInfoDialog
    {
        public PremiumInfoDialog_Extract()
        {
            tb_Allows.Text = "The free version extracts text from up to 50 files.";
        }
    }
}
