namespace Optimizer
{
}
