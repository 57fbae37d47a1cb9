/*
 * Groups a list of company results with one separate current-company result, and checks neither.
 */
using System.Collections.Generic;

public class CompanyRankingJSON
{
    /// <summary>
    /// Stays null until assigned, since no initializer is given.
    /// </summary>
    public List<CompanyResultJSON> ladder { get; set; }

    public CurrentCompanyResultJSON current_company
    {
        get
        {
            return this.currentCompany;
        }
        set
        {
            this.currentCompany = value;
        }
    }
    private CurrentCompanyResultJSON currentCompany;
}
