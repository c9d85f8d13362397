/*
 * Models a clothoid from its parameter A and end radius R. The arc length and the angle parameter
 * tau come from A and R. The calc methods sum alternating power series in tau, truncated after n
 * terms, and store the results in the public fields P, M, DR, Sigma, Tk, Tl and Ic. Those fields
 * change only when a calc overload runs, so read them after calling it. calc(n) derives tau
 * itself, while calc(tau, n, bInvertY) takes tau from the caller and fills only P, DR and Tk. Two
 * helpers solve A back from a radius variation.
 */
using System;
using selbeZa;

namespace selbeZa{

 public class Clotoide
 {
    public double A = 100; // parámetro A de la clotoide
    public double R = 60;  // radio de la clotoide en el punto CM
    // se calculan como consecuencias del parámetro variable tau
    public point2D P = new point2D(); // punto en el extremo de la clotoide
    public point2D M = new point2D(); // punto en el centro de la clotoide (donde R es el radio de curvatura)
    public double Tl; // tangente larga
    public double Tk; // tangente corta
    public double DR; // variación de radio (desde el radio final hasta cuando el radio se hace infinito, con esta clotoide)
    public double Sigma; // ángulo de desviación del eje X de la clotoide con respecto a la cuerda
    public double Ic; // incremento de curvatura
    // constructores
    public Clotoide(double A, double R){
        this.A = A;
        this.R = R;
    }
    public Clotoide(double A, double R, double xF, double yF, double tauF){
        this.A = A;
        this.R = R;
        this.xF = xF;
        this.yF = yF;
        this.tauF = tauF;
    }
    private double xo;
    private double yo;
    private double tauo;
    private double xF;
    private double yF;
    private double tauF;

    /// <summary>
    /// Closed form of the first three x terms 1, -tau^2/10 and tau^4/216. A negative tau makes Sqrt
    /// return NaN.
    /// </summary>
    public double getX(double tau){
        double x = 1;
        x += -System.Math.Pow(tau, 2)/10;
        x +=  System.Math.Pow(tau, 4)/216;
        return A * System.Math.Sqrt(2*tau) * x;
    }
    public double getY(double tau){
        double y = 0;
        y +=  tau/3;
        y += -System.Math.Pow(tau, 3)/42;
        y +=  System.Math.Pow(tau, 5)/1320;
        return A * System.Math.Sqrt(2*tau) * y;
    }
    /// <summary>
    /// From A^2 = R*L. For A = 100 and R = 60 it gives 166.67, and R = 0 gives infinity.
    /// </summary>
    public double getL(){
        return System.Math.Pow(A, 2) / R;
    }
    public static double getA_DR(double R, double DR){
        // Fourth root whose leading factor inverts DR ≈ A^4/(24R^3). It is static, so it uses its
        // arguments rather than the fields.
        return System.Math.Pow(24 * R * R * R * DR*(1.2142857142857142+DR/R), 0.25);
    }
    /// <summary>
    /// L^2/(2A^2) reduces to A^2/(2R^2), about 1.389 for A = 100 and R = 60. calcT returns the same
    /// value directly.
    /// </summary>
    public double getTau(){
        return System.Math.Pow(getL(), 2)/(2*System.Math.Pow(A,2));
    }
    public void calc(int n){
        double tau = getTau();
        // P
        double sum1, sum2;
        // pn alternates the sign of the m-th term. sum1 builds the x series and sum2 the y series,
        // and n = 0 leaves both at zero.
        sum1 = sum2 = 0;
        double a, b, c, d, e, f, g, h, j;
        double pn;
        for(int m=1; m<=n; m++){
            pn = System.Math.Pow(-1, m+1);
            a = System.Math.Pow(tau,2*m - 2);
            j = System.Math.Pow(tau,2*m - 1);
            b = 4*m-3;
            c = ExtMath.fact(2*m - 2);
            d = 4*m - 1;
            e = ExtMath.fact(2*m - 1);
            sum1 += pn * a /(b*c);
            sum2 += pn * j /(d*e);            
        }
        P.x = A * System.Math.Sqrt(2*tau) * sum1;
        P.y = A * System.Math.Sqrt(2*tau) * sum2;
        // M
        // (x_c, y_c) = int^{tau}_{0}(xk, yk)dk 
        sum1 = sum2 = 0;
        for(int m=1; m<=n; m++){
            pn = System.Math.Pow(-1, m+1);
            a = System.Math.Pow(tau,2*m - 2);
            j = System.Math.Pow(tau,2*m - 1);
            b = 4*m-3;
            c = ExtMath.fact(2*m - 2);
            d = 4*m - 1;
            e = ExtMath.fact(2*m); // un entero más!
            sum1 += pn * a /(b*c);
            sum2 += pn * j /(d*e);
        }
        // sum1 repeats the x terms of the P loop, so M.x is half of P.x. The 1/tau term makes M.y
        // infinite at tau = 0.
        M.x =      A * System.Math.Sqrt(2*tau)/2 * sum1;
        M.y = A * System.Math.Sqrt(2*tau)/2 * (1/tau + sum2);
        sum1 = 0;
        for(int m=1; m<=n; m++){
            pn = System.Math.Pow(-1, m+1);
            a = 6 * System.Math.Pow(tau,2*m - 2);
            d = 4*m - 1;
            e = ExtMath.fact(2*m);
            sum1 += pn * a /(d*e);
        }
        // The sum scales A^4/(24R^3), which is about 19.29 for A = 100 and R = 60.
        DR = System.Math.Pow(A, 4) / (24*System.Math.Pow(R, 3)) * sum1;
        // Sigma
        double sumN = 0;
        double sumD = 0;
        for(int m=1; m<=n; m++){
            pn = System.Math.Pow(-1, m+1);
            a = System.Math.Pow(tau, 2*m - 1);
            b = 4*m - 1;
            c = ExtMath.fact(2*m - 1);
            sumN += pn * a /(b*c);
            a = System.Math.Pow(tau, 2*m - 2);
            b = 4*m - 3;
            c = ExtMath.fact(2*m - 2);
            sumD += pn * a /(b*c);
        }
        // sumN/sumD is the y series over the x series, so Sigma is atan(P.y/P.x) computed without
        // the shared factor A*sqrt(2*tau).
        Sigma = System.Math.Atan(sumN/sumD);
        // Tk
        double sumA = 0;
        double sumB = 0;
        for(int m=1; m<=n; m++){
            pn = System.Math.Pow(-1, m+1);
            a = System.Math.Pow(tau, 2*m - 1);
            b = 4*m - 1;
            c = ExtMath.fact(2*m - 1);
            d = ExtMath.fact(2*m);
            sumA += pn * a /(b*c);
            // Same numerators as sumA, but divided only by fact(2m).
            sumB += pn * a /(d);
        }
        Tk = A * System.Math.Sqrt(2*tau)/2 * (sumA / sumB);
        // Tl
        double sum11, sum12, sum21, sum22;
        sum11 = sum12 = sum21 = sum22 = 0;
        for(int m=1; m<=n; m++){
            pn = System.Math.Pow(-1, m+1);
            a = System.Math.Pow(tau, 2*m - 2);
            b = 4*m - 3;
            c = ExtMath.fact(2*m - 2);
            sum11 += pn * a /(b*c);
            d = System.Math.Pow(tau, 2*m - 1);
            e = 4*m - 1;
            f = ExtMath.fact(2*m - 1);
            sum12 += pn * d /(e*f);
            g = System.Math.Pow(tau, 2*m - 2);
            h = ExtMath.fact(2*m - 2);
            // With fact as a factorial, sum21 and sum22 follow the cosine and sine series of tau,
            // so Tl is the x value minus the y value times their ratio.
            sum21 += pn * g /(h);
            j = System.Math.Pow(tau, 2*m - 1);
            h = ExtMath.fact(2*m - 1);
            sum22 += pn * j /(h);
        }
        // At tau = 0, sum22 is zero, so the product 0 * infinity makes Tl NaN.
        Tl = A * System.Math.Sqrt(2*tau)*(sum11 - sum12*(sum21/sum22));
        // Ic
        double sum31, sum32;
        sum31 = sum32 = 0;
        for(int m=1; m<=n; m++){
            pn = System.Math.Pow(-1, m+1);
            a = System.Math.Pow(tau, 2*m - 1);
            b = 4*m - 1;
            c = ExtMath.fact(2*m - 1);
            sum31 += pn * a /(b*c);
            a = System.Math.Pow(tau, 2*m - 2);
            b = 4*m - 3;
            c = ExtMath.fact(2*m - 2);
            sum32 += pn * a /(b*c);
        }
        // Dividing the y value by sin(atan(y/x)) gives sqrt(x^2 + y^2) when both series are
        // positive, which is the chord length to P. At tau = 0 the result is NaN.
        Ic = A * System.Math.Sqrt(2*tau) * sum31/System.Math.Sin(System.Math.Atan(sum31/sum32));
    }
    /// <summary>
    /// tau comes from the caller instead of getTau, so P can be sampled anywhere on the curve. M,
    /// Sigma, Tl and Ic keep their earlier values.
    /// </summary>
    public void calc(double tau, int n, bool bInvertY){
        // P
        double sum1, sum2;
        sum1 = sum2 = 0;
        double a, b, c, d, e, pn, j;
        for(int m=1; m<=n; m++){
            pn = System.Math.Pow(-1, m+1);
            a = System.Math.Pow(tau,2*m - 2);
            j = System.Math.Pow(tau,2*m - 1);
            b = 4*m-3;
            c = ExtMath.fact(2*m - 2);
            d = 4*m - 1;
            e = ExtMath.fact(2*m - 1);
            sum1 += pn * a /(b*c);
            sum2 += pn * j /(d*e);            
        }
        P.x = A * System.Math.Sqrt(2*tau) * sum1;
        P.y = A * System.Math.Sqrt(2*tau) * sum2;
        // Mirrors P across the X axis. DR and Tk below use the unflipped sums, so their signs are
        // unaffected.
        if(bInvertY){ P.y *= -1; }
        // Here DR scales the x series, and Tk is half of A*sqrt(2*tau) times the ratio of the x
        // series to the y series.
        DR = System.Math.Pow(A, 4) / (24*System.Math.Pow(R, 3)) * sum1;
        Tk = A * System.Math.Sqrt(2*tau)/2 * (sum1 / sum2);
    }
    public double calcAFromDR(double dr){
        // Instance counterpart of getA_DR that uses the field R and a different correction
        // constant. With R = 60 and dr = 1 it returns about 47.8.
        return System.Math.Pow(24 * R * R * R * dr*(1.0+0.21428571428571427*dr/R), 0.25);
    }
    public double calcT(){
        return A*A/(2*R*R);
    }
 }
}
