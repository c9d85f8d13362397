/*
 * Holds one fixed table of numbers as a static two-dimensional array and nothing else. The empty
 * constructor adds no state, so the table is reached through the class name.
 */
using selbeZa;

namespace selbeZa
{
    public class Omega
    {
        public Omega() { }
        /// <summary>
        /// The table has 26 rows of 10 columns. Read row by row, left to right, the entries never
        /// decrease, running from 1 in the first rows to 7.73 in the first cell of the last row.
        /// The other nine cells of that row are 0, so a lookup landing there yields 0 rather than
        /// the next value in the sequence. The array is public and shared, so a write to any cell
        /// is seen by every reader.
        /// </summary>
        public static double[,] _tab1 = new double[,]{
        {1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d},
        {1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d, 1d},
        {1d, 1.01d, 1.01d, 1.01d, 1.01d, 1.01d, 1.02d, 1.02d, 1.02d, 1.03d},
        {1.03d, 1.03d, 1.03d, 1.04d, 1.04d, 1.04d, 1.05d, 1.05d, 1.05d, 1.06d},
        {1.06d, 1.06d, 1.07d, 1.07d, 1.07d, 1.08d, 1.08d, 1.09d, 1.09d, 1.1d},
        {1.1d, 1.11d, 1.11d, 1.12d, 1.12d, 1.13d, 1.13d, 1.14d, 1.14d, 1.15d},
        {1.16d, 1.16d, 1.17d, 1.17d, 1.18d, 1.18d, 1.19d, 1.2d, 1.2d, 1.21d},
        {1.22d, 1.23d, 1.24d, 1.24d, 1.25d, 1.26d, 1.27d, 1.28d, 1.29d, 1.29d},
        {1.31d, 1.32d, 1.33d, 1.34d, 1.36d, 1.37d, 1.38d, 1.4d, 1.41d, 1.42d},
        {1.44d, 1.45d, 1.47d, 1.48d, 1.5d, 1.52d, 1.53d, 1.55d, 1.57d, 1.59d},
        {1.61d, 1.63d, 1.65d, 1.67d, 1.69d, 1.71d, 1.73d, 1.75d, 1.77d, 1.79d},
        {1.82d, 1.84d, 1.86d, 1.89d, 1.91d, 1.94d, 1.96d, 1.99d, 2.01d, 2.04d},
        {2.06d, 2.09d, 2.12d, 2.14d, 2.17d, 2.2d, 2.22d, 2.25d, 2.28d, 2.31d},
        {2.34d, 2.37d, 2.4d, 2.43d, 2.46d, 2.49d, 2.52d, 2.55d, 2.58d, 2.61d},
        {2.65d, 2.68d, 2.71d, 2.74d, 2.78d, 2.81d, 2.84d, 2.88d, 2.91d, 2.95d},
        {2.98d, 3.02d, 3.05d, 3.08d, 3.12d, 3.16d, 3.19d, 3.23d, 3.27d, 3.3d},
        {3.34d, 3.38d, 3.41d, 3.45d, 3.49d, 3.53d, 3.56d, 3.6d, 3.64d, 3.68d},
        {3.72d, 3.76d, 3.8d, 3.84d, 3.88d, 3.92d, 3.96d, 4.01d, 4.05d, 4.09d},
        {4.14d, 4.18d, 4.22d, 4.27d, 4.31d, 4.35d, 4.4d, 4.44d, 4.49d, 4.53d},
        {4.58d, 4.62d, 4.67d, 4.72d, 4.77d, 4.81d, 4.85d, 4.9d, 4.94d, 4.99d},
        {5.03d, 5.08d, 5.13d, 5.18d, 5.22d, 5.27d, 5.32d, 5.37d, 5.42d, 5.47d},
        {5.52d, 5.57d, 5.62d, 5.67d, 5.72d, 5.77d, 5.82d, 5.87d, 5.92d, 5.98d},
        {6.03d, 6.08d, 6.14d, 6.19d, 6.24d, 6.3d, 6.36d, 6.41d, 6.46d, 6.52d},
        {6.57d, 6.63d, 6.69d, 6.74d, 6.79d, 6.84d, 6.9d, 6.96d, 7.02d, 7.08d},
        {7.14d, 7.19d, 7.25d, 7.31d, 7.38d, 7.44d, 7.5d, 7.55d, 7.61d, 7.67d},
        {7.73d, 0d, 0d, 0d, 0d, 0d, 0d, 0d, 0d, 0d}};
    }
}
