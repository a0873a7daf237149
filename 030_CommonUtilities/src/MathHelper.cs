/*
 * Fits a least-squares line y = slope·x + yintercept to the points whose indexes run from
 * inclusiveStart up to exclusiveEnd. It also returns the squared Pearson correlation as rsquared.
 */
using System;

namespace Common.Utilities
{
    public static class MathHelper
    {
        public static void LinearRegression(double[] xVals, double[] yVals, int inclusiveStart, int exclusiveEnd, 
                                            out double rsquared, out double yintercept, out double slope)
        {
            if (xVals.Length != yVals.Length)
                throw new ArgumentOutOfRangeException("xVals");

            double sumOfX = 0;
            double sumOfY = 0;
            double sumOfXSq = 0;
            double sumOfYSq = 0;
            double ssX = 0;
            double ssY = 0;
            double sumCodeviates = 0;
            double sCo = 0;
            double count = exclusiveEnd - inclusiveStart;

            for (int ctr = inclusiveStart; ctr < exclusiveEnd; ctr++)
            {
                double x = xVals[ctr];
                double y = yVals[ctr];
                sumCodeviates += x * y;
                sumOfX += x;
                sumOfY += y;
                sumOfXSq += x * x;
                sumOfYSq += y * y;
            }

            // ssX is the centered sum of squares of x, and sCo is the centered sum of
            // cross-products, so slope = sCo/ssX. For the points (1,2), (2,4), (3,6): ssX =
            // 14−36/3 = 2, sCo = 28−72/3 = 4, so slope = 2 and intercept = 4−2·2 = 0, and r =
            // 12/√(6·24) = 1.
            ssX = sumOfXSq - ((sumOfX * sumOfX) / count);
            ssY = sumOfYSq - ((sumOfY * sumOfY) / count);

            double RNumerator = (count * sumCodeviates) - (sumOfX * sumOfY);
            double RDenom = (count * sumOfXSq - (sumOfX * sumOfX))
             * (count * sumOfYSq - (sumOfY * sumOfY));
            sCo = sumCodeviates - ((sumOfX * sumOfY) / count);

            double meanX = sumOfX / count;
            double meanY = sumOfY / count;
            double dblR = RNumerator / Math.Sqrt(RDenom);
            rsquared = dblR * dblR;
            yintercept = meanY - ((sCo / ssX) * meanX);
            slope = sCo / ssX;
        }
    }
}
