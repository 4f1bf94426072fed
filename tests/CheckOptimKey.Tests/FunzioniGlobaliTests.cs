using CheckOptimKey;
using Xunit;

public class FunzioniGlobaliTests
{
    // A formula of the nine parameters A to I takes each of them, F, G and I as well as the others
    [Fact]
    public void FormulaTakesEveryParameter()
    {
        var funzioni = new FunzioniGlobali();
        string formula = "A+F+G*I";
        double value;
        Assert.True(funzioni.VariabiliFormula(ref formula, "2000", "1000", "0", "0", "1", "2", "3", "4", "5", "6", "7", "8", "9"));
        Assert.True(funzioni.CalcolaFunzione(formula, out value), formula);
        Assert.Equal(70, value);
    }

    // A bracket whose value is negative keeps its sign after a plus or a minus, as after a times
    [Fact]
    public void FormulaKeepsTheSignOfANegativeBracket()
    {
        var funzioni = new FunzioniGlobali();
        foreach (string[] pair in new[] { new[] { "10-(3-5)", "12" }, new[] { "1+6*(7-9)", "-11" } })
        {
            string formula = pair[0];
            double value;
            Assert.True(funzioni.CercaParentesi(ref formula));
            Assert.True(funzioni.CalcolaFunzione(formula, out value), formula);
            Assert.Equal(double.Parse(pair[1]), value);
        }
    }
}
