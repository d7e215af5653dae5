/*
 * The kinds of line a LaTeX report equation is split into, and the role an equation line plays in
 * the worked layout (formula, numbers put in, result).
 */
namespace BeaverGrasshopper.Components.Report.UI.LatexRendering
{
    public enum LatexLineKind
    {
        Equation,
        Legend,
        Text
    }

    public enum EquationLayoutRole
    {
        None,
        SymbolicFormula,
        NumericSubstitution,
        NumericResult
    }
}
