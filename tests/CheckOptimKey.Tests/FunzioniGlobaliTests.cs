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
}
